// Stand-in for the Heyzap ads SDK: an incentivized ad plays at once, the banner only remembers it is shown.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		// Host switch: the next ad shown ends incomplete (as if skipped); it clears itself.
		public static bool nextAdIncomplete;

		static AdDisplayListener listener;
		static bool available;

		public static void Fetch()
		{
			available = true;
			Debug.Log("Heyzap: incentivized ad fetched");
		}

		public static bool IsAvailable() { return available; }

		public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

		// The SDK fetches the next ad by itself, so an ad stays available after it is shown.
		public static void Show()
		{
			if (!available) {
				Tell("failed");
				return;
			}
			bool complete = !nextAdIncomplete;
			nextAdIncomplete = false;
			Tell("show");
			Tell("audio_starting");
			Tell("audio_finished");
			Tell(complete ? "incentivized_result_complete" : "incentivized_result_incomplete");
			Tell("hide");
		}

		static void Tell(string state)
		{
			Debug.Log("Heyzap: incentivized ad " + state);
			if (listener != null)
				listener(state, "default");
		}
	}

	public class HZBannerShowOptions
	{
		public string Position = "bottom";
	}

	public static class HZBannerAd
	{
		// Host-readable: true once a banner has been shown.
		public static bool shown;

		public static void ShowWithOptions(HZBannerShowOptions options)
		{
			shown = true;
			Debug.Log("Heyzap: banner shown at the " + options.Position);
		}
	}
}
