/*
 * Sets the width to the height times the main camera's aspect: a height of 1080 at 16:9 gives a
 * width of 1920.
 */
using UnityEngine;

public class CanvasScaleFit : MonoBehaviour {

	void Start () {
		RectTransform rt = GetComponent<RectTransform> ();
		var sz = rt.sizeDelta;
		sz.x = sz.y * Camera.main.aspect;
		rt.sizeDelta = sz;
	}
}
