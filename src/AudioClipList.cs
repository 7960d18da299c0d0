using UnityEngine;
using System;

/// <summary>
/// A few variations of one sound, played in turn so a quick series does not repeat one clip.
/// </summary>
[Serializable]
public class AudioClipList {
	public AudioClip[] clips;

	int next;

	/// <summary>
	/// Plays the next clip as a one-shot.
	/// </summary>
	public void PlayBy(AudioSource source) {
		if (clips == null || clips.Length == 0)
			return;
		next %= clips.Length;
		source.PlayOneShot (clips [next]);
		next++;
	}
}
