// Stand-in for the Flurry analytics SDK: the singleton component writes each event to the log.
using UnityEngine;

namespace Analytics
{
	// The instance is made on first use on its own object that survives scene loads.
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					var go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}

	public sealed class Flurry : MonoSingleton<Flurry>
	{
		public void LogEvent(string eventName)
		{
			Debug.Log("Flurry: " + eventName);
		}
	}
}
