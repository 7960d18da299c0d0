/*
 * Single-button message popup, one per popup canvas. Show finds the existing instance by name or
 * creates it from a resource prefab, brings it to the front, sets the text and callback, and fades
 * it in. The whole popup is a button, and a tap hides it and then runs the callback once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MessagePopup : PopupUI {
    public Text messageText;
	
    [NonSerialized]
    public Action onBtn;
	
    private bool showing;
	
    public static void Show( string msg, Action onBtnFunc = null )
    {
        SceneScript scene = SceneScript.Current;
        // Does nothing when there is no current scene, popup canvas or prefab.
        if( scene == null ) return;
        Canvas popupCanvas = scene.popupCanvas;
        if( popupCanvas == null ) return;
        
        string name = "MessagePopup";
        var p = FindDialog< MessagePopup >( popupCanvas, name );
        if( p == null )
        {
            GameObject prefab = Resources.Load< GameObject >( "prefab_ui/MessagePopup" );
            if( prefab == null ) return;
            p = CreateDialog( popupCanvas, prefab.GetComponent<MessagePopup>(), name );
        }
        // The last sibling draws on top of the other popups on the canvas.
        p.transform.SetAsLastSibling();
        p.onBtn = onBtnFunc;
        p.message = msg;
        p.Show();
    }

    public string message
    {
        set
        {
            messageText.text = value;
        }
    }

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener( OnClick );
    }
    void OnClick()
    {
        if( !showing ) return;
        Hide();
        if( onBtn != null )
        {
            // Cleared before the call so that a callback which opens a new message with its own
            // callback keeps that callback.
            Action callback = onBtn;
            onBtn = null;
            callback();
        }
    }
    public void Hide()
    {
        if( showing )
        {
            showing = false;
            // This check lets a Show during the fade-out keep the popup active.
            UIUtil.FadeTo( this, gameObject, 0, 0.3f, () => { if( !showing ) gameObject.SetActive( false ); } );
        }
    }
    public void Show()
    {
        if( !showing )
        {
            showing = true;
            UIUtil.FadeFromTo( this, gameObject, 0, 1, 0.3f );
        }
    }   
}
