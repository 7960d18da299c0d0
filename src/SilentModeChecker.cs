/*
 * Once a second, reads the Android ringer mode through JNI and writes it, or any exception text,
 * to a debug label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SilentModeChecker : MonoBehaviour {
	public Text dbgText;

	// Use this for initialization
	void Start () {
		StartCoroutine (CheckLoop());
	}
	
	IEnumerator CheckLoop() {
		while(true) {
			yield return new WaitForSeconds(1.0f);

			try {
				int m = GetRingerMode();
				Debug.Log("ringer mode=" + m);
				dbgText.text = m.ToString();
			} catch(System.Exception e) {
				dbgText.text = e.ToString();
			}
		}
	}


	public int GetRingerMode() {
		// Gets the current activity from UnityPlayer, asks it for the audio service and calls
		// getRingerMode; the using blocks release each Java reference.
		using (AndroidJavaClass player = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ))
		using (AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity"))
		using (AndroidJavaObject am = activity.Call<AndroidJavaObject>("getSystemService", "audio")) { // ex) activity.getSystemService("context");
			return am.Call<int>("getRingerMode"); // ex) am.getRingerMode();
		}
	}
}
