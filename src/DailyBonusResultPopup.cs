/*
 * Shows the coin prize won on the daily bonus wheel with a spinning shine and twinkling stars, and
 * plays the gacha result sound when shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusResultPopup : PopupMessage {
	public Text itemText;
	public Image itemImage;
	public Transform shineFx;
	public Transform starsFx;
	float time;

	public DailyBonusResultPopup() {
		showTime = 1f;
	}

	protected override void Awake ()
	{
		base.Awake ();
		// Starts hidden; ShowResult makes it visible.
		gameObject.SetActive (false);
	}

	void Update() {
		if (!gameObject.activeSelf) {
			return;
		}
		time += Time.deltaTime;
		for (int i = 0; i < shineFx.childCount; i++) {
			var c = shineFx.GetChild (i);
			if (c != null) {
				float ang = time * 45.0f;
				// Odd children spin the other way, so neighbours counter-rotate at 45 degrees per
				// second.
				if (i % 2 == 1) {
					ang = -ang;
				}
				c.localRotation = Quaternion.Euler (0, 0, ang);
			}
		}

		for (int i = 0; i < starsFx.childCount; i++) {
			var c = starsFx.GetChild (i).GetComponent<Image> ();
			if (c != null) {
				var color = c.color;
				// Each star gets its own rate: star 1 uses 180 + 149 = 329 degrees per second, and
				// the sine is mapped to an alpha between 0 and 1.
				color.a = Mathf.Sin(time * (180 + (i*1949)%180) * Mathf.Deg2Rad) * 0.5f + 0.5f;
				c.color = color;
			}
		}
	}

	public void ShowResult(string text, Sprite sprite) {
		if (Show ()) {
			itemText.text = text;
			itemImage.sprite = sprite;
		}
	}

	protected override void OnShow ()
	{
		base.OnShow ();

		AudioFx.OnGachaResult ();
	}
}
