/*
 * Helpers that create popups under a popup canvas and find them again by object name.
 */
using UnityEngine;

public class PopupUI : MonoBehaviour {
		
	public bool IsVisible
	{
		get {return gameObject.activeSelf;}
	}
	
	public static T CreateDialog< T >( Canvas popupCanvas, T prefab, string name ) where T: PopupUI
	{
		GameObject go = Instantiate<GameObject>( prefab.gameObject );
		
		var p = go.GetComponent< T >();
		// FindDialog looks popups up by this name, so it must match later lookups.
		p.name = name;

		RectTransform prefabTr = prefab.GetComponent<RectTransform>();
		RectTransform tr = p.GetComponent<RectTransform>();
		// Position, scale and size are copied from the prefab after parenting, so the popup lays
		// out as in the prefab.
		tr.SetParent( popupCanvas.transform );
		tr.localPosition = prefabTr.localPosition;
		tr.localScale = prefabTr.localScale;
		tr.sizeDelta = prefabTr.sizeDelta;

		// Created inactive; Show makes it visible.
		go.SetActive( false );
		
        AudioFx.Instance.AddOnClickSound(go.transform);

        return p;
	}
	
	public static T FindDialog< T >( Canvas popupCanvas, string name ) where T: PopupUI
	{
		// Only direct children of the canvas are searched.
		Transform child = popupCanvas.transform.FindChild(name);
		if( child == null ) return null;
		return child.GetComponent<T>();
	}
}
