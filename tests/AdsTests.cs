/*
 * Exercises the ad cooldown stored in PlayerPrefs and the AdsButton that shows ads through a
 * context. The test class is that context: CanShowAds returns canShow, while shows and results
 * record each call so the assertions can check them. StampAgo back-dates the stored time, so
 * countdowns and expiry are checked without waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest, AdsButtonContext
{
	bool canShow = true;
	int shows;
	readonly List<AdsHelper.Result> results = new List<AdsHelper.Result>();

	bool AdsButtonContext.CanShowAds() { return canShow; }
	void AdsButtonContext.OnShowAds() { shows++; }
	void AdsButtonContext.OnShowAdsResult(AdsHelper.Result result) { results.Add(result); }

	AdsButton Button(string name, int interval)
	{
		var go = new GameObject(name);
		go.AddComponent<Button>();
		var ads = go.AddComponent<AdsButton>();
		ads.text = new GameObject("Text").AddComponent<Text>();
		ads.text.transform.SetParent(go.transform);
		ads.text.text = "Watch";
		ads.adsName = name;
		ads.adsTimeInterval = interval;
		ads.context = this;
		EngineHost.Frame(FrameTime);
		return ads;
	}

	static void StampAgo(string name, int seconds)
	{
		// This writes a Unix time the given number of seconds in the past under AdsValues_ + name,
		// the key that LapsedTime reads, as the first test confirms.
		PlayerPrefs.SetInt("AdsValues_" + name, (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - seconds);
	}

	[Fact]
	public void TheCooldownCountsFromTheLastAd()
	{
		// With nothing stored, the lapse comes out at about the whole Unix time, well over 1.5e9
		// seconds.
		Assert.True(AdsHelper.LapsedTime("Gift") > 1500000000);
		AdsHelper.SetAdsTime("Gift");
		// The range allows one second of clock tick between the write and the read.
		Assert.InRange(AdsHelper.LapsedTime("Gift"), 0, 1);
		StampAgo("Gift", 30);
		Assert.InRange(AdsHelper.LapsedTime("Gift"), 30, 31);
	}

	[Fact]
	public void AnAdsButtonWaitsOutItsIntervalAndAsksItsContext()
	{
		AdsHelper.Initialize();
		var ads = Button("Gift", 60);
		Assert.True(ads.IsReady);
		Assert.Equal("0:00", ads.text.text);
		GameData.Instance.AudioEnabled = false;

		Click("Gift");
		Assert.Equal(1, shows);
		Assert.Equal(new[] { AdsHelper.Result.Finished }, results);
		Assert.False(ads.IsReady);
		Assert.False(ads.Button.interactable);
		// The 60-second interval is shown as m:ss, and it reads 0:59 if a second ticks during the
		// click.
		Assert.Contains(ads.text.text, new[] { "1:00", "0:59" });
		// The ad mutes the game while it plays and leaves the sound setting as it was.
		Assert.False(GameData.Instance.AudioEnabled);
		Click("Gift");
		Assert.Equal(1, shows);

		StampAgo("Gift", 45);
		EngineHost.Frame(FrameTime);
		// A stamp 45 s old with a 60 s interval leaves 0:15, or 0:14 after a tick.
		Assert.Contains(ads.text.text, new[] { "0:15", "0:14" });
		StampAgo("Gift", 61);
		EngineHost.Frame(FrameTime);
		Assert.True(ads.IsReady);
		canShow = false;
		// IsReady asks the context on every read, so it turns false with no frame in between.
		Assert.False(ads.IsReady);
		canShow = true;

		// The next ad ends incomplete, which is reported as Failed.
		Heyzap.HZIncentivizedAd.nextAdIncomplete = true;
		Click("Gift");
		Assert.Equal(AdsHelper.Result.Failed, results[1]);
		Assert.False(AdsHelper.IsSucceeded(results[1]));

		// Without an interval there is no wait and no countdown.
		var plain = Button("Plain", 0);
		Click("Plain");
		// With interval 0 the click adds the third result, yet the button stays ready and keeps
		// its own label.
		Assert.Equal(3, results.Count);
		Assert.True(plain.IsReady);
		Assert.Equal("Watch", plain.text.text);
	}
}
