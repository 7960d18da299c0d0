/*
 * Bobs the object around its start position on a sine wave with a period of time seconds; absValue
 * folds the wave so it only bounces in delta's direction.
 */
using UnityEngine;

public class UIFx : MonoBehaviour {
	public bool absValue;
	public Vector3 delta = Vector2.up * 0.1f;
	[Range(0.1f, 10)]
	public float time = 0.3f;
	Vector3 basePos;

	void Start () {
		basePos = transform.localPosition;

	}
	
	void Update () {
		float p = Mathf.Sin(Time.time * Mathf.PI * 2 / time);
		if (absValue) {
			p = Mathf.Abs (p);
		}
		transform.localPosition = basePos + delta * p;
	}
}
