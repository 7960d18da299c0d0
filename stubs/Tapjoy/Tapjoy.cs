// Stand-in for the Tapjoy SDK's Unity side: the runtime callbacks base and the scene hooks the SDK takes from the game.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public virtual string GetFyberUserId()
		{
			return null;
		}
	}
}

namespace TapjoyUnity.Internal
{
	// The game fills the delegates; the scene events are only logged as there is no native SDK.
	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<int, Scene> GetSceneAt;
		public static Func<object, string> ToJson;

		public static void OnSceneLoaded(Scene scene, int buildIndex, string name, string path, int mode)
		{
			Debug.Log("Tapjoy: scene loaded " + name);
		}

		public static void OnSceneUnloaded(Scene scene, int buildIndex, string name, string path)
		{
			Debug.Log("Tapjoy: scene unloaded " + name);
		}
	}
}
