/*
 * Plays the game's UI and gameplay sound effects through one persistent AudioFx created on demand,
 * and passes background-music requests to its PfBgmControl. Instance loads the "AudioFx" prefab
 * from Resources, creates a copy with Util.Instantiate and keeps it across scene loads; once that
 * copy is destroyed, Instance returns null and the static helpers do nothing. Sound is on only
 * when the saved setting is on and the platform does not report silent mode. A coroutine polls
 * silent mode every second and applies the combined flag to both the effect source and the music
 * control. PlayClip drops clips while the source is disabled.
 */
using Analytics;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof (AudioSource))]
public class AudioFx : MonoBehaviour {
	static AudioFx instance;


	public static AudioFx Instance {
		get {
			// Outside play mode this logs an error and returns null, so editor code cannot spawn
			// the prefab.
			if (!Application.isPlaying) {
				Debug.LogError ("AudioFx.Instance where not playing!");
				return null;
			}
			// After the live instance is destroyed, destroyed stays true, so calls made during
			// teardown get null instead of a new copy.
			if (instance == null && !destroyed) {
				instance = Util.Instantiate<AudioFx> (LoadData().gameObject);
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}
	static bool destroyed = false;


	public static AudioFx LoadData(){
		return Resources.Load<AudioFx> ("AudioFx");
	}


	PlatformSpecificAudio platformAudio;

	void Awake(){
		
		platformAudio = new PlatformSpecificAudioAndroid ();
	}

	void OnDestroy(){
		// Only the live instance clears the static, so a stray copy being destroyed cannot drop
		// the real one; it also sets destroyed, so teardown makes no new instance.
		if (ReferenceEquals (instance, this)) {
			instance = null;
			destroyed = true;
		}
	}

	[SerializeField]
	public AudioClip passClip, failClip, clickClip;
	public AudioClipList eatCoinClip;
	public AudioClip eatGoldClip, eatItemClip, rewardClip;

	public AudioClip gachaResultClip, gachaSpinClip, selectCharacter;




	public PfBgmControl bgmControl;


	public bool AudioEnabled {
		get {
			return GameData.Instance.AudioEnabled;
		}
		set {
			GameData.Instance.AudioEnabled = value;
			UpdateAudioEnabled();
		}
	}

	AudioSource Source{
		get {
			// The AudioSource is fetched on first use and cached; RequireComponent ensures it
			// exists.
			return audioSrc??InitSource();
		}
	}


	AudioSource InitSource(){
		audioSrc = GetComponent<AudioSource> ();
		return audioSrc;
	}

	AudioSource audioSrc;

	void UpdateAudioEnabled(){
		// Silent mode overrides the saved setting without changing it, so sound returns as soon as
		// silent mode ends.
		bool enabled = GameData.Instance.AudioEnabled && !silentMode;
		Source.enabled = enabled;
		bgmControl.BgmEnabled = enabled;

		Flurry.Instance.LogEvent ("sound : " + enabled);
	}

	void Start(){
		Source.enabled = AudioEnabled;
		bgmControl.BgmEnabled = AudioEnabled;
		// UpdateSilentMode only applies state when the flag changes, and silentMode starts false,
		// so the explicit UpdateAudioEnabled call afterwards makes sure the combined flag is
		// applied once.
		UpdateSilentMode ();
		UpdateAudioEnabled ();

		StartCoroutine (CheckSilentMode ());
	}


	System.Collections.IEnumerator CheckSilentMode(){
		while (true) {
			yield return new WaitForSeconds (1);
			UpdateSilentMode ();
		}
	}


	void UpdateSilentMode(){
		// platformAudio is created in Awake, so this must not run before Awake.
		bool silent = platformAudio.IsSilentMode ();
		if (silentMode == silent)
			return;
		silentMode = silent;
		UpdateAudioEnabled ();
	}

	bool silentMode;

	void PlayClip(AudioClip clip, float vol = 1){
		if(Source.enabled)
		Source.PlayOneShot (clip, vol);
	}


	float passTime = 0;
	public void OnPageFlipped (PageControl pc, bool passed) {
		// Flipping to page 0 plays nothing.
		if (pc.PageNum == 0)
			return;
		if (passed)
		{
			// Pass sounds less than 0.15 s apart are dropped, so quick flips do not stack.
			if (Time.time - passTime > 0.15f)
			{
				passTime = Time.time;
				// CreationInterval 0.4 gives 0.2 + 0.5 = 0.7, played at 0.42; intervals of 1 or
				// more clamp to 1 (0.6), and -1 or less clamp to 0.
				float vol = Mathf.Clamp01(pc.PageSetup.CreationInterval * 0.5f + 0.5f);
				PlayClip(passClip, vol * 0.6f);
			}
		}
		else
		{
			PlayClip(failClip);
		}
	}

	public void OnEatItem (ItemControl ic)
	{
		// One coin plays from the clip list on the shared source, more coins play the gold clip,
		// and zero or negative counts play the item clip.
		if (ic.CoinCount > 0) {
			if (ic.CoinCount == 1)
				eatCoinClip.PlayBy (Source);
			else
				PlayClip(eatGoldClip);
		} else {
			PlayClip (eatItemClip);
		}
	}

	public void OnToggleValueChanged(bool v)
	{
		// Only a toggle switching on clicks.
		if (v)
		{
			PlayClip(clickClip);
		}
	}


	public void AddOnClickSound(Canvas parent)
	{
		if (parent != null) {
			AddOnClickSound (parent.transform);
		}
	}

	public void AddOnClickSound(Transform parent)
	{
		if (parent == null) {
			return;
		}

		Button btn = parent.GetComponent<Button> ();
		if (btn != null) {
			// Removing before adding means repeated calls on the same hierarchy never register the
			// sound twice.
			btn.onClick.RemoveListener (OnButtonClick);
			btn.onClick.AddListener (OnButtonClick);
		}

		Toggle t = parent.GetComponent<Toggle> ();
		// Toggles that have AudioToggleBtn are skipped because that component plays its own click.
		if (t != null && parent.GetComponent<AudioToggleBtn> () == null) {
			t.onValueChanged.RemoveListener (OnToggleValueChanged);
			t.onValueChanged.AddListener (OnToggleValueChanged);
		}


		// Recurses into every child, inactive ones included, so one call covers a whole canvas.
		for (int i=0; i<parent.childCount; i++)
		{
			AddOnClickSound (parent.GetChild (i));
		}
	}

	/// <summary>
	/// These static helpers may create the singleton on first use, and they return quietly when
	/// Instance is null.
	/// </summary>
	public static void PlayBgm(int bgmId, float vol = 1)
	{
		if (Instance != null) {
			Instance.bgmControl.PlayBgm (bgmId, vol);
		}
	}


	public static void StopBgm()
	{
		if (Instance != null) {
			Instance.bgmControl.StopBgm ();
		}
	}

	public static void OnButtonClick()
	{
		if (Instance != null) {
			Instance.PlayClip (Instance.clickClip);
		}
	}

	public static void OnSelectCharacter()
	{
		if (Instance != null) {
			Instance.PlayClip (Instance.selectCharacter);
		}
	}

	public static void OnReward()
	{
		if (Instance != null) {
			Instance.PlayClip (Instance.rewardClip);
		}
	}

	public static void OnGachaResult()
	{
		if (Instance != null) {
			Instance.PlayClip (Instance.gachaResultClip);
		}
	}

	public static void OnGachaSpin()
	{
		if (Instance != null) {
			Instance.PlayClip (Instance.gachaSpinClip);
		}
	}
}
