using UnityEngine;

/// <summary>
/// The Escape key, which is the Android back key, runs onBackBtn when set and quits the app
/// otherwise.
/// </summary>
public class BackBtnToQuit : MonoBehaviour {

	static BackBtnToQuit instance;
	public static BackBtnToQuit Instance{
		get{ return instance; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		// Only the copy the static points to clears it, so a newer copy stays.
		if (object.ReferenceEquals (instance, this))
			instance = null;
	}

	public System.Action onBackBtn;
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (onBackBtn != null) {
				onBackBtn ();
			} else {
				Application.Quit ();
			}

		}
	}
}
