/*
 * Lifts a shadow along its local up axis by a scaled height, never below the position cached in
 * Awake.
 */
using UnityEngine;

public class ShadowControl : MonoBehaviour {
	public Renderer shadowRenderer;
	public float moveScale = 0.5f;

	private Vector3 originPos;
	
	void Awake() {
		originPos = transform.localPosition;
	}
	
	public void SetShadowTexture(Texture tex) {
		shadowRenderer.material.mainTexture = tex;
	}

	public void SetShadowPosition(float h) {
		h *= moveScale;

		transform.localPosition = originPos + transform.localRotation * (Vector3.up * Mathf.Max(0, h) * transform.localScale.y);
	}
}
