using UnityEngine;

/// <summary>
/// The gacha spin button; GachaScene turns it off while the wheel spins.
/// </summary>
public class GachaButton : ButtonControl {

	public void Disable(bool disable) {
		Button.interactable = !disable;
	}
}
