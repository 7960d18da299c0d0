/*
 * Returns the component of type T on a game object, adding one if there is none.
 */
using UnityEngine;

public static class MeshRendererUtil
{
	public static T GetOrAddComponent<T>(GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		return comp;
	}
}
