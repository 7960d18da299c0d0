using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Base of the game's buttons: hooks the Button on this object and runs the action given by
/// OnClick(Action). Subclasses override OnClick() to act by themselves.
/// </summary>
public class ButtonControl : MonoBehaviour {

	Button button;
	Action onClick;

	public Button Button {
		get {
			if (button == null) {
				button = GetComponent<Button>();
			}
			return button;
		}
	}

	protected virtual void Start() {
		// Removing before adding keeps a cloned button from hooking the click twice.
		Button.onClick.RemoveListener(OnClick);
		Button.onClick.AddListener(OnClick);
	}

	/// <summary>
	/// Sets the action a click runs, replacing the previous one. It may be called before Start.
	/// </summary>
	public void OnClick(Action action) {
		onClick = action;
	}

	protected virtual void OnClick() {
		if (onClick != null) {
			onClick();
		}
	}
}
