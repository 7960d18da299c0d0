using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A wait popup with a message on the current scene's popup canvas. It closes by itself after the
/// time given to Show, in case nothing hides it.
/// </summary>
public class LoadingPopup : PopupUI {
	
	public Text messageText;
	
	private bool showing;
	
	/// <summary>
	/// One instance per name is reused, so Hide and HideDialog must be given the same name.
	/// </summary>
	public static void Show( string name, string msg = "", float time = 10.0f )
	{
		SceneScript scene = SceneScript.Current;
		if( scene == null ) return;
		Canvas popupCanvas = scene.popupCanvas;
		if( popupCanvas == null ) return;
		
		var p = FindDialog< LoadingPopup >( popupCanvas, name );
		if( p == null )
		{
			GameObject prefab = Resources.Load< GameObject >( "prefab_ui/LoadingPopup" );
			if( prefab == null ) return;
			p = CreateDialog( popupCanvas, prefab.GetComponent< LoadingPopup >(), name );
		}
		p.transform.SetAsLastSibling();
		p.messageText.text = msg;
		p.Open( time );
	}
	
	public static void Hide( string name )
	{
		SceneScript scene = SceneScript.Current;
		if( scene == null ) return;
		HideDialog( scene.popupCanvas, name );
	}
	
	public static void HideDialog( Canvas popupCanvas, string name )
	{
		if( popupCanvas == null ) return;
		var p = FindDialog< LoadingPopup >( popupCanvas, name );
		if( p != null ) p.Close();
	}
	
	/// <summary>
	/// A second Show while open restarts the timer with the new time.
	/// </summary>
	void Open( float time )
	{
		if( !showing )
		{
			showing = true;
			UIUtil.FadeFromTo( this, gameObject, 0, 1, 0.3f );
		}
		CancelInvoke( "Close" );
		Invoke( "Close", time );
	}
	
	void Close()
	{
		CancelInvoke( "Close" );
		if( showing )
		{
			showing = false;
			// The check stops a fade-out that ends after a new Show from hiding the popup again.
			UIUtil.FadeTo( this, gameObject, 0, 0.3f, () => { if( !showing ) gameObject.SetActive( false ); } );
		}
	}
}
