/*
 * Rewarded-ad button that acts as its own context: a flag stored in PlayerPrefs gates it, showing
 * an ad clears the flag, and a successful result grants a random number of coins, saves them and
 * shows a message with the amount.
 */
using UnityEngine;

public class AdsButtonForCoins : AdsButton, AdsButtonContext {

	static readonly string PrefKeyName = "MainAdsForCoins";

	public static bool CanShowAds() {
		return PlayerPrefs.GetInt(PrefKeyName) > 0;
	}

	public static void SetCanShowAds(bool v) {
		PlayerPrefs.SetInt(PrefKeyName, v? 1: 0);
	}

	protected override void Start() {
		base.Start();
		context = this;

		adsName = PrefKeyName;
		adsTimeInterval = 5;
	}

	bool AdsButtonContext.CanShowAds() {
		return CanShowAds();
	}

	void AdsButtonContext.OnShowAds() {
		SetCanShowAds(false);
	}

	void AdsButtonContext.OnShowAdsResult(AdsHelper.Result result) {
		int coins = 0;
		if (AdsHelper.IsSucceeded(result)) {
			// Unity's int Random.Range excludes the upper bound, so the gift is 300 to 1999 coins;
			// a failed ad reports 0.
			coins = Random.Range(300, 2000);
			GameData.Instance.CoinCount += coins;
			GameData.Instance.Save();
		}
		AnalyticsUtil.Event("Ads", "Gacha", result.ToString(), coins);
		MessagePopup.Show(string.Format(Translations.Instance.GetTextValue("CoinGiftMessageFmt"), 
			coins), null);
	}

	protected override void OnClick() {
		Analytics.Flurry.Instance.LogEvent("Click on the gift box");
		base.OnClick();
	}
}
