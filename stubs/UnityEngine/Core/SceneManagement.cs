// Stand-in for the Unity engine: scene loading by name from the scenes the host registered.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public string path { get { return name == null ? null : "Assets/Scenes/" + name + ".unity"; } }
		public bool IsValid() { return name != null; }
	}

	public static class SceneManager
	{
		internal static Scene active;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static int sceneCount { get { return active.IsValid() ? 1 : 0; } }
		public static Scene GetActiveScene() { return active; }
		/// <summary>
		/// The index is ignored and the single loaded scene is returned; Unity returns the scene at
		/// that index and throws when the index is out of range.
		/// </summary>
		public static Scene GetSceneAt(int index) { return active; }

		// The load happens at the end of the current frame.
		public static void LoadScene(string sceneName) { Runtime.RequestScene(sceneName); }

		internal static void Load(string sceneName)
		{
			int index = EngineHost.sceneNames.IndexOf(sceneName);
			if (index < 0) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			Scene old = active;
			Runtime.DestroyAll(go => !go.keep);
			if (old.IsValid() && sceneUnloaded != null) sceneUnloaded(old);
			active = new Scene { name = sceneName, buildIndex = index };
			Runtime.BeginDefer();
			try {
				EngineHost.sceneBuilders[index]();
			}
			finally {
				Runtime.EndDefer();
			}
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}

		internal static void Reset() { active = default(Scene); }
	}
}
