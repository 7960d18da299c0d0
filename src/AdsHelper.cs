/*
 * Wraps the incentivized ad SDK behind static state. ShowAds marks an ad as showing, presets a
 * Finished result and stores one callback; the listener installed by Initialize updates that state
 * from the SDK's state strings and fires the callback once. Initialize must run before ShowAds for
 * results to arrive. The class also keeps per-name timestamps in PlayerPrefs, in whole seconds
 * since the Unix epoch, which callers use for cooldowns.
 */
using System;
using UnityEngine;
using Heyzap;

public class AdsHelper {

	public enum Result {
		Failed,
		Skipped,
		Finished,
	}

	static bool adsShowing = false;
	static Result result;
	static Action<Result> pendingAction = null;
	static bool audioEnabledBeforeAds = true;

	static HZIncentivizedAd.AdDisplayListener listener = null;

	public static void Initialize() {
		HZIncentivizedAd.Fetch();

		listener = delegate (string state, string tag) {
			// An ad starts as Finished (ShowAds); only the failure states below overwrite that with
			// Failed. The showing flag is cleared when the ad is hidden or fails.
			Debug.Log("@dev : listener");
			if (state.Equals("show")) {
				Debug.Log("@dev : listener 1");
			}
			if (state.Equals("hide")) {
				adsShowing = false;
				Debug.Log("@dev : listener 2");
			}
			if (state.Equals("failed")) {
				adsShowing = false;
				result = Result.Failed;
				Debug.Log("@dev : listener 3");
			}
			if (state.Equals("available")) {
				Debug.Log("@dev : listener 4");
			}
			if (state.Equals("fetch_failed")) {
				adsShowing = false;
				result = Result.Failed;
				Debug.Log("@dev : listener 5");
			}
			// Game audio is muted while the ad plays its own sound, then set back as it was.
			if (state.Equals("audio_starting")) {
				audioEnabledBeforeAds = AudioFx.Instance.AudioEnabled;
				AudioFx.Instance.AudioEnabled = false;
			}
			if (state.Equals("audio_finished")) {
				AudioFx.Instance.AudioEnabled = audioEnabledBeforeAds;
			}
			if (state.Equals("incentivized_result_complete")) {
				result = Result.Finished;
				Debug.Log("@dev : listener 6");
			}
			if (state.Equals("incentivized_result_incomplete")) {
				result = Result.Failed;
				Debug.Log("@dev : listener 7");
			}
			// The callback fires on a failure or a completed result, and it is cleared before the
			// call so that a later state string cannot invoke it a second time.
			if (pendingAction != null && (result == Result.Failed || state.Equals("incentivized_result_complete"))) {
				var action = pendingAction;
				pendingAction = null;
				action(result);
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener);
		Debug.Log("@dev : Initialize()");
	}

	public static bool IsReady {
		get {
			return !adsShowing && HZIncentivizedAd.IsAvailable();
		}
	}

	/// <summary>
	/// Skipped also counts as success here; only Failed does not.
	/// </summary>
	public static bool IsSucceeded(Result r) {
		return r != Result.Failed;
	}

	public static void ShowAds(Action<Result> action) {
		adsShowing = true;
		result = Result.Finished;
		pendingAction = action;
		HZIncentivizedAd.Show();
		Debug.Log("@dev : ShowAds()");
	}

	static readonly string adsPrefix = "AdsValues_";

	static int ToUnixTimestamp(DateTime date) {
		DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return (int) (date.ToUniversalTime() - unixEpoch).TotalSeconds;
	}

	public static int LapsedTime(string name) {
		string prefKey = adsPrefix + name;
		// GetInt yields 0 for a key that was never set, so an unused name reports the whole
		// timestamp as elapsed and no cooldown applies.
		int lastCountTime = PlayerPrefs.GetInt(prefKey);
		int curTime = ToUnixTimestamp(DateTime.Now);
		return curTime - lastCountTime;
	}

	public static void SetAdsTime(string name) {
		string prefKey = adsPrefix + name;
		int curTime = ToUnixTimestamp(DateTime.Now);
		PlayerPrefs.SetInt(prefKey, curTime);
		PlayerPrefs.Save();
	}
}
