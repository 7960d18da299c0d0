// Stand-in for the Unity engine: what a host program needs to drive it (scenes, prefabs, frames, keys, outputs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<string> sceneNames = new List<string>();
		internal static readonly List<Action> sceneBuilders = new List<Action>();
		internal static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>>();

		public static Action<string> onLog;
		public static Action<string> onOpenURL;
		public static Action onQuit;

		// A scene builder creates the scene's objects with the engine's own API; its build index is its order.
		public static void RegisterScene(string name, Action build)
		{
			int index = sceneNames.IndexOf(name);
			if (index >= 0) sceneBuilders[index] = build;
			else {
				sceneNames.Add(name);
				sceneBuilders.Add(build);
			}
		}

		// A prefab builder returns the root of the asset loaded from Resources under path.
		public static void RegisterPrefab(string path, Func<Object> build) { prefabBuilders[path] = build; }

		public static void Frame(float deltaTime = 1f / 30f) { Runtime.Frame(deltaTime); }
		public static void PressKey(KeyCode key) { Input.Press(key); }
		public static void SetFocus(bool focus) { Runtime.SendFocus(focus); }

		// The live root objects (the scene's and those kept on load) in creation order.
		public static IEnumerable<GameObject> Roots
		{
			get {
				foreach (GameObject go in Runtime.objects.ToArray())
					if (!go.destroyed && go.transform.parent == null) yield return go;
			}
		}

		public static void Reset()
		{
			Runtime.Reset();
			Resources.loaded.Clear();
			SceneManagement.SceneManager.Reset();
		}
	}
}
