using UnityEngine;

public static class Util
{
	/// <summary>
	/// Clones prefab and gives the clone's T component.
	/// </summary>
	public static T Instantiate<T>(GameObject prefab) where T : Component
	{
		GameObject go = Object.Instantiate<GameObject>(prefab);
		return go.GetComponent<T>();
	}

	/// <summary>
	/// Seconds as "m:ss", e.g. 75 gives "1:15".
	/// </summary>
	public static string TimeToString(int seconds)
	{
		return string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
	}
}
