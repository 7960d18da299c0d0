// Stand-in for the Unity engine: AudioSource keeps its settings and what it last played; no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1;
		[SerializeField] bool m_Loop;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public bool loop { get => m_Loop; set => m_Loop = value; }

		// The clip most recently started by Play or PlayOneShot.
		[field: System.NonSerialized] public AudioClip lastPlayed { get; private set; }

		// A disabled source plays nothing, as in the engine.
		public void Play()
		{
			if (!isActiveAndEnabled || m_Clip == null) return;
			lastPlayed = m_Clip;
		}

		public void Stop() { }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (!isActiveAndEnabled || clip == null) return;
			lastPlayed = clip;
		}
	}
}
