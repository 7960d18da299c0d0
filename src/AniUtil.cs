using UnityEngine;
using System;
using System.Collections;

public static class AniUtil
{
	/// <summary>
	/// Calls f every frame with the progress from 0 up to 1 over time, the last call with 1.
	/// Run it with StartCoroutine or yield it from a coroutine.
	/// </summary>
	public static IEnumerator Duration(float time, Action<float> f)
	{
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			f(t / time);
			yield return null;
		}
		f(1);
	}

	/// <summary>
	/// Septic ease-out: 1 - (1 - t)^7. Rises fast and settles at 1; 0 gives 0 and 1 gives 1.
	/// </summary>
	public static float Sept(float t)
	{
		t = Mathf.Clamp01(t);
		return 1 - Mathf.Pow(1 - t, 7);
	}

	/// <summary>
	/// Runs f on owner with a smoothed progress from 0 to 1 over time, then calls onEnd.
	/// </summary>
	public static Coroutine StartSmoothLerp(MonoBehaviour owner, float time, Action<float> f, Action onEnd)
	{
		return owner.StartCoroutine(SmoothLerp(time, f, onEnd));
	}

	static IEnumerator SmoothLerp(float time, Action<float> f, Action onEnd)
	{
		yield return Duration(time, t => f(Mathf.SmoothStep(0, 1, t)));
		if (onEnd != null)
			onEnd();
	}
}
