/*
 * On each value change, shows the toggle's graphic only while it is on by setting a CanvasGroup
 * alpha to 1 or 0, and adds the group if it is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleControl : MonoBehaviour {
	Graphic onGraphic;

	void Awake()
	{
		Toggle t = GetComponent<Toggle> ();
		onGraphic = t.graphic;

		t.onValueChanged.AddListener (OnValueChanged);
	}

	void OnValueChanged(bool v)
	{
		if (onGraphic == null)
			return;

		var cg = onGraphic.GetComponent<CanvasGroup> ();
		if (cg == null) {
			cg = onGraphic.gameObject.AddComponent<CanvasGroup> ();
		}

		cg.alpha = v ? 1 : 0;
	}
}
