/*
 * Shows or hides the direct children that carry an active UIShowHideControl not in manual mode,
 * using half-second slides. Start resets the group to local zero and, unless manualMode is set,
 * shows it right away.
 */
using UnityEngine;

public class UIShowHideGroup : MonoBehaviour {
	public bool manualMode;
	public float showDelay;

	bool visible;

	void Start () {
		transform.localPosition = Vector3.zero;
		if (!manualMode)
			SetVisible (true);
	}

	void ForeachControls(System.Action<UIShowHideControl> f)
	{
		for (int i=0; i<transform.childCount; i++) {
			var childObj = transform.GetChild (i);
			var sh = childObj.GetComponent<UIShowHideControl> ();
			if (sh != null && sh.gameObject.activeInHierarchy && !sh.manualMode) {
				f(sh);
			}
		}
	}

	public void SetVisible(bool newVisible)
	{
		// Acts only when the state changes, so repeated calls with the same value do nothing.
		if (visible != newVisible) {
			visible = newVisible;

			if (visible) {
				ShowUi ();
			} else {
				HideUi ();
			}
		}
	}

	void HideUi()
	{
		float time = 0.5f;
		ForeachControls ((UIShowHideControl p) => {
			p.Hide (time);
		});
	}

	void ShowUi()
	{
		float time = 0.5f;
		ForeachControls ((UIShowHideControl p) => {
			p.Show (time, showDelay);
		});
	}

	public void ShowInstant()
	{
		// Setting visible here means a later SetVisible(true) does nothing, and controls that are
		// already visible ignore Show.
		visible = true;
		float time = 0f;
		ForeachControls ((UIShowHideControl p) => {
			p.Show (time, 0);
		});
	}
}
