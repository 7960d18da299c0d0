/*
 * Runs a button that plays a rewarded ad, enabled only when an ad is ready, any named cooldown has
 * run out and the optional context allows it. Update refreshes that state and the countdown text
 * every frame; a click starts the ad through AdsHelper, and the result is passed back to the
 * context.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdsButton : ButtonControl {

	public Text text;

	[NonSerialized]
	public AdsButtonContext context;

	[NonSerialized]
	public string adsName;
	[NonSerialized]
	public int adsTimeInterval;

	bool interactable = true;

	public bool Interactable {
		set {
			if (interactable != value) {
				interactable = value;
				Button.interactable = IsReady;
			}
		}
	}

	bool HasCooldown {
		get { return !string.IsNullOrEmpty(adsName) && adsTimeInterval > 0; }
	}

	int TimeNeeded {
		get {
			if (HasCooldown) {
				// With an interval of 5 and 3 seconds since the stored time, 2 seconds remain; the
				// clamp keeps the value from going below 0.
				return Mathf.Max(0, adsTimeInterval - AdsHelper.LapsedTime(adsName));
			}
			return 0;
		}
	}

	public bool IsReady {
		get {
			if (TimeNeeded > 0) return false;
			return interactable 
				&& AdsHelper.IsReady 
				&& (context == null || context.CanShowAds());
		}
	}

	void Update() {
		Button.interactable = IsReady;
		if (HasCooldown && text != null) {
			text.text = Util.TimeToString(TimeNeeded);
		}
	}

	protected override void OnClick() {
		if (AdsHelper.IsReady) {
			if (context != null) context.OnShowAds();
			if (HasCooldown) {
				AdsHelper.SetAdsTime(adsName);
			}
			AdsHelper.ShowAds(OnAdsResult);
		}
	}

	void OnAdsResult(AdsHelper.Result result) {
		Debug.Log("@dev : OnAdsResult()");
		if (HasCooldown) {
			AdsHelper.SetAdsTime(adsName);
		}
		if (context != null) {
			context.OnShowAdsResult(result);
		}
	}
}
