/*
 * Base for share popups. Awake keeps only the Facebook, Twitter and generic share buttons whose
 * provider can post, and hides the rest. Pressing one hands postMessage and url to the social
 * manager and shows a loading popup. Once the app regains focus, onShareOk runs once and the popup
 * closes, which runs onClose once. GetDialog returns the single named instance, creating it from a
 * prefab when needed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class SharePopupBase : PopupUI{
	public Button facebookBtn;
	public Button twitterBtn;
	public Button shareBtn;
	
	[NonSerialized]
	public Action onShareOk;
	[NonSerialized]
	public Action onClose;
	
	[NonSerialized]
	public string postMessage;
	[NonSerialized]
	public string url;
	
	/// <summary>
	/// ShareTo and WaitForSharing must use this same name to show and hide the loading popup.
	/// </summary>
	protected static readonly string loadingPopupName = "WaitForSharing";
	
	protected bool showing;
	protected bool sharingStarted;
	
	/// <summary>
	/// Set by OnApplicationFocus and reset to true in ShareTo.
	/// </summary>
	protected bool hasFocus = true;
	
	public static bool CanShareText {
		get {
            return SocialHelper.SocialManager.CanPostTo(SocialHelper.Provider.None);
		}
	}
	
	protected static T GetDialog< T >( Canvas popupCanvas, string name ) where T: SharePopupBase{
		T p = FindDialog< T >( popupCanvas, name );
		if( p == null ){
			GameObject prefab = Resources.Load< GameObject >( "prefab_ui/" + name );
			if( prefab == null ) return null;
			p = CreateDialog( popupCanvas, prefab.GetComponent<T>(), name );
		}
		// Reset on each fetch, since the instance is reused between showings.
		p.sharingStarted = false;
		return p;
	}
	
	protected virtual void Awake(){
		if( facebookBtn ){
            if (SocialHelper.SocialManager.CanPostTo(SocialHelper.Provider.Facebook)) {
				facebookBtn.onClick.AddListener( OnFacebookBtn );
			}
			else{
				facebookBtn.gameObject.SetActive( false );
			}
		}
		if( twitterBtn ){
            if (SocialHelper.SocialManager.CanPostTo(SocialHelper.Provider.Twitter)) {
				twitterBtn.onClick.AddListener( OnTwitterBtn );
			}
			else{
				twitterBtn.gameObject.SetActive( false );
			}
		}
		if( shareBtn ){
            if (SocialHelper.SocialManager.CanPostTo(SocialHelper.Provider.None)) {
				shareBtn.onClick.AddListener( OnShareBtn );
			}
			else{
				shareBtn.gameObject.SetActive( false );
			}
		}
	}
	
	public void Hide(){
		if( showing ){
			showing = false;
			// The check in the fade callback lets a Show during the fade keep the popup visible.
			UIUtil.FadeTo( this, gameObject, 0, 0.3f, () => { if( !showing ) gameObject.SetActive( false ); } );
			if( onClose != null ){
				// Cleared after the call so that it runs once per showing.
				onClose();
				onClose = null;
			}
		}
	}
	
	public void Show(){
		if( !showing ){
			showing = true;
			UIUtil.FadeFromTo( this, gameObject, 0, 1, 1, null );
		}
	}
	
	public void OnCloseBtn()
	{
		Hide();
	}

	void OnFacebookBtn(){
		ShareTo( SocialHelper.Provider.Facebook );
	}
	
	void OnTwitterBtn(){
		ShareTo( SocialHelper.Provider.Twitter );
	}
	
	void OnShareBtn(){
		ShareTo( SocialHelper.Provider.None );
	}
	
	void ShareTo( SocialHelper.Provider p ){
        SocialHelper.SocialManager.ShareUrl(p, postMessage, url);
		sharingStarted = true;
		hasFocus = true;
		// The very long duration keeps the loading popup up until WaitForSharing hides it.
		LoadingPopup.Show( loadingPopupName, string.Empty, 100000000 );
		StartCoroutine( WaitForSharing() );
	}
	
	void OnApplicationFocus( bool focusStatus ){
		hasFocus = focusStatus;
	}
	
	/// <summary>
	/// The 1 second wait lets the share UI take focus first; after that the loop waits until the
	/// app has focus again.
	/// </summary>
	private IEnumerator WaitForSharing(){
		yield return new WaitForSeconds( 1 );
		while( !hasFocus ){
			yield return null;
		}
		LoadingPopup.Hide( loadingPopupName );
		
        // Runs once focus is back; nothing here reads the share's result.
        if (onShareOk != null) {
            onShareOk();
            onShareOk = null;
        }
        // Hide also runs onClose, after onShareOk.
        Hide();
	}
}
