using UnityEngine;

/// <summary>
/// Silent mode from the Android ringer mode; off an Android device the phone is never silent.
/// </summary>
class PlatformSpecificAudioAndroid : PlatformSpecificAudio {
	// AudioManager.RINGER_MODE_NORMAL; silent (0) and vibrate (1) both count as silent.
	const int RingerModeNormal = 2;

	public bool IsSilentMode() {
		#if UNITY_ANDROID && !UNITY_EDITOR
		try {
			return GetRingerMode() != RingerModeNormal;
		} catch(System.Exception e) {
			Debug.LogException(e);
			return false;
		}
		#else
		return false;
		#endif
	}

	#if UNITY_ANDROID && !UNITY_EDITOR
	/// <summary>
	/// Reads it as SilentModeChecker does, through the current activity's audio service.
	/// </summary>
	int GetRingerMode() {
		using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject am = activity.Call<AndroidJavaObject>("getSystemService", "audio")) {
			return am.Call<int>("getRingerMode");
		}
	}
	#endif
}
