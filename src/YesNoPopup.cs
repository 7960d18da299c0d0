/*
 * Yes/no popup, one per name. ToggleDialog finds or creates it, replaces its callback, and shows
 * it if hidden or hides it if shown. Either button hides it and passes true for yes or false for
 * no to the callback, once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class YesNoPopup : PopupUI{
	
	public Button yesBtn;
	public Button noBtn;
	
	public Action< bool > onBtn;
	
	public static void ToggleDialog( Canvas popupCanvas, string name, Action< bool > onBtnFunc )
	{
		YesNoPopup p = FindDialog< YesNoPopup >( popupCanvas, name );
		
		if( p == null )
		{
			GameObject prefab = Resources.Load<GameObject>( "prefab_ui/YesNoPopup" );
			if( prefab == null ) return;
			p = CreateDialog<YesNoPopup>( popupCanvas, prefab.GetComponent<YesNoPopup>(), name );
		}
		
		// Set even when the toggle hides the popup; closing by toggle does not call the callback.
		p.onBtn = onBtnFunc;
		
		p.Toggle();
	}
	
	void Awake()
	{
		yesBtn.onClick.AddListener( () => OnBtn( true ) );
		noBtn.onClick.AddListener( () => OnBtn( false ) );
	}
	
	void OnBtn( bool ok )
	{
		Hide();
		// Cleared before the call so that a callback which reopens the dialog keeps its new
		// callback.
		Action< bool > callback = onBtn;
		onBtn = null;
		if( callback != null ) callback( ok );
	}
	
	public void Hide()
	{
		UIUtil.FadeTo( this, gameObject, 0, 0.3f, () => { gameObject.SetActive( false ); } );
	}
	
	public void Show()
	{
		UIUtil.FadeFromTo( this, gameObject, 0, 1, 0.3f );
	}
	
	public void Toggle()
	{
		if( gameObject.activeSelf )
		{
			Hide();
		}
		else
		{
			Show();
		}
	}
}
