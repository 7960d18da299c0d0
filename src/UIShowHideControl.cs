/*
 * Slides a UI element with iTween between its original position and a hidden one 800 units back
 * along direction. It starts hidden without firing onShow. Show and Hide ignore repeat calls,
 * notify onShow immediately and move after their delays. A positive lifeTime calls Hide that many
 * seconds after the show delay ends. HideInstant snaps to hidden and stops tweens and any pending
 * automatic hide.
 */
using UnityEngine;

public class UIShowHideControl : MonoBehaviour {
	public event System.Action<bool> onShow = (bool v)=>{};
	public float showDelay, hideDelay;
	public float lifeTime = -1;
	public bool manualMode;
	public bool debug;
	public Vector3 direction = Vector3.left;
	Vector3 originalPos;
	Vector3 hidePos;
	bool curVisible;
	RectTransform rect;

	void Awake()
	{
		rect = GetComponent<RectTransform> ();
		originalPos = rect.localPosition; 
		if (debug) {
			Debug.LogFormat ("<color=yellow>UIShowHideControl({0}).Awake originalPos={1} </color>", name, originalPos);
		}
		// With direction left, the element rests 800 units to the right and slides left into view.
		hidePos = originalPos - direction * 800;
		curVisible = false;
		HideInstant (false);
	}


	public void HideInstant(bool fireEvent = true)
	{
		curVisible = false;
		iTween.Stop (gameObject);
		rect.localPosition = hidePos;
		// Cancels a pending automatic hide, so an element hidden by hand is not hidden again
		// later.
		CancelInvoke ("OnEndOfLife");
		if(fireEvent)
			onShow (curVisible);
	}

	public void Show(float time = 0.5f, float delay = 0)
	{
		if (curVisible)
			return;
		curVisible = true;
		onShow (curVisible);
		MoveTo (originalPos, time, showDelay + delay, "easeOutQuad");

		if (lifeTime > 0) {
			Invoke ("OnEndOfLife", showDelay + delay + lifeTime);
		}
	}

	public void Hide(float time = 0.5f)
	{
		if (!curVisible)
			return;
		curVisible = false;
		onShow (curVisible);
		MoveTo (hidePos, time, hideDelay, "easeInQuad");
		CancelInvoke ("OnEndOfLife");
	}


	void OnEndOfLife()
	{
		Hide ();
	}

	void MoveTo(Vector3 localPos, float time, float delay, string easetype)
	{
		if (time > 0) {
			// iTween receives a world position, so the local target is converted through the
			// parent first.
			Vector3 worldPos = rect.parent.TransformPoint (localPos);
			iTween.MoveTo (gameObject, iTween.Hash ("position", worldPos, "time", time, "delay", delay, "easetype", easetype));
		} else {
			rect.localPosition = localPos;
		}
	}
}
