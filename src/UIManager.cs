/*
 * Keeps the most recently awakened UIManager as a static instance and converts world positions
 * into this object's local UI space.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {
	static UIManager instance;
	public Camera uiCamera;

	public static UIManager Instance {
		get {
			return instance;
		}
	}

	void Awake() {
		instance = this;
	}

	void OnDestroy() {
		instance = null;
	}

	// Use this for initialization
	void Start () {
	
	}

	public Vector3 WorldToUI(Vector3 pos) {
		var sp = Camera.main.WorldToViewportPoint (pos);
		sp.z = 0;
		// With z at 0, the viewport point maps onto the UI camera's own plane; it is then moved
		// into local coordinates and flattened to z 0.
		sp = uiCamera.ViewportToWorldPoint (sp);
		sp = transform.InverseTransformPoint (sp);
		sp.z = 0;
		return sp;
	}
}
