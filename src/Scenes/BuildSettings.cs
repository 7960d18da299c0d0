using UnityEngine;

/// <summary>
/// The build settings: every scene the game loads by name and every prefab it loads from
/// Resources, each built by its layout.
/// </summary>
public static class BuildSettings {
	public static void Register() {
	}
}
