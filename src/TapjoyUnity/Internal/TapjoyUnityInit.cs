using UnityEngine;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
	public sealed class TapjoyUnityInit : MonoBehaviour
	{
		private static bool initialized = false;

		private void Awake()
		{
			if (!initialized)
			{
				initialized = true;

				#if UNITY_ANDROID && !UNITY_EDITOR
				ApiBindingAndroid.Install();
				#endif

				SceneManager.sceneLoaded += (scene, mode) =>
				{
					UnityDependency.OnSceneLoaded(scene, scene.buildIndex, scene.name, scene.path, (int)mode);
				};
				SceneManager.sceneUnloaded += (scene) =>
				{
					UnityDependency.OnSceneUnloaded(scene, scene.buildIndex, scene.name, scene.path);
				};

				UnityDependency.sceneCount = () =>
				{
					return SceneManager.sceneCount;
				};
				UnityDependency.GetSceneAt = (index) =>
				{
					return SceneManager.GetSceneAt(index);
				};

				UnityDependency.ToJson = JsonUtility.ToJson;
			}
		}
	}
}
