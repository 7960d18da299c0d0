using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The achievements button with a badge counting the rewards not yet claimed.
/// </summary>
public class AchievementsButton : ButtonControl {

	public Transform newCount;
	public Text newCountText;

	public void UpdateView() {
		int v = GameData.Achievements.GetNumRewards();
		// As on the achievement tabs, no rewards hides the badge rather than showing "0".
		if (v <= 0) {
			newCount.gameObject.SetActive(false);
		} else {
			newCountText.text = v.ToString();
			newCount.gameObject.SetActive(true);
		}
	}
}
