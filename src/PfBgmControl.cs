/*
 * Plays looping background music from bgmList and fades out between tracks. PlayBgm records the
 * request as the next track; if a track is playing, Update smooth-steps the volume to zero over
 * volumeFadeOutTimeLength seconds before StartNextBgm swaps in the next one, and otherwise the new
 * track starts at once. An index of -1 or one outside the list stops the music. While disabled,
 * the chosen track is still recorded, and re-enabling restarts it.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class PfBgmControl : MonoBehaviour {

	public AudioClip[] bgmList;
	int currentBgm = -1;
	float currentBgmVolume = 1;

	int nextBgm = -1;
	float nextBgmVolume = 1;

	bool bgmEnabled;

	float baseVolume = 1;

	bool onVolumeFadeout;
	float volumeFadeOutTime;
	float volumeFadeOutTimeLength = 1;

	AudioSource Source{
		get {
			return audioSrc ?? InitSource ();
		}
	}

	AudioSource audioSrc;

	AudioSource InitSource(){
		audioSrc = GetComponent<AudioSource> ();
		audioSrc.loop = true;
		audioSrc.enabled = bgmEnabled;
		// The inspector volume becomes baseVolume, and each track's volume multiplies it.
		baseVolume = audioSrc.volume;
		return audioSrc;
	}

	public bool BgmEnabled{
		get{ return bgmEnabled; }
		set{
			if (bgmEnabled != value) {
				bgmEnabled = value;
				Source.enabled = value;
				if (bgmEnabled) {
					nextBgm = currentBgm;
					nextBgmVolume = currentBgmVolume;
					StartNextBgm ();
				}
			}
		}
	}

	public void StopBgm()
	{
		PlayBgm (-1);
	}

	public void PlayBgm(int index, float vol = 1){
		// A repeat request for the current track is ignored, but during a fade any request
		// replaces the pending one, even the current index.
		if (!onVolumeFadeout && currentBgm == index)
			return;
		nextBgm = index;
		nextBgmVolume = vol;

		if (currentBgm >= 0) {
			// Leaving the timer alone keeps a fade already under way from starting over.
			if (!onVolumeFadeout)
				volumeFadeOutTime = 0;
			onVolumeFadeout = true;
		} else {
			StartNextBgm ();
		}
	}

	void StartNextBgm(){
		onVolumeFadeout = false;
		currentBgm = nextBgm;
		currentBgmVolume = nextBgmVolume;

		if (!bgmEnabled)
			return;
		
		Source.Stop ();
		if (currentBgm >= 0 && currentBgm < bgmList.Length) {
			Source.clip = bgmList [currentBgm];
			Source.volume = baseVolume * currentBgmVolume;
			Source.Play ();

		}
	}

	void Update(){
		if (onVolumeFadeout) {
			volumeFadeOutTime += Time.deltaTime;
			// With a length of 1, after 0.5 s progress is 0.5 and SmoothStep gives 0.5, so the
			// volume is half of base times track volume.
			float progress = Mathf.Clamp01 (volumeFadeOutTime / volumeFadeOutTimeLength);
			float volMul = Mathf.SmoothStep (1, 0, progress);
			Source.volume = baseVolume * currentBgmVolume * volMul;
			if (volumeFadeOutTime >= volumeFadeOutTimeLength) {
				onVolumeFadeout = false;
				Source.Stop ();
				StartNextBgm ();
			}
		}
	}
}
