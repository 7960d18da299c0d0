/*
 * Builds the Settings scene's canvas in code: a sound toggle with its label, its "off" graphic and
 * an AudioToggleBtn, two game center buttons that differ only in action and text key, and a back
 * button wired to SettingsScene.OnBackBtn.
 */
using UnityEngine;

public static class SettingsLayout {
	public static void Build() {
		var scene = Layout.Scene<SettingsScene>(SettingsScene.sceneName);
		var tr = scene.mainCanvas.transform;
		var sound = Layout.Toggle("SoundToggle", tr);
		Layout.Text("Text", sound.transform, "", "Settings/Sound");
		// AudioToggleBtn finds the "off" graphic by name and shows it while the sound is off.
		Layout.Image("off", sound.transform);
		sound.gameObject.AddComponent<AudioToggleBtn>();
		GameCenterButton("LoginBtn", tr, GameCenterBtn.Action.Login, "Settings/Login");
		GameCenterButton("LogoutBtn", tr, GameCenterBtn.Action.Logout, "Settings/Logout");
		Layout.Button("BackBtn", tr, scene.OnBackBtn, "Settings/Back");
	}

	static void GameCenterButton(string name, Transform parent, GameCenterBtn.Action action, string key) {
		Layout.Button<GameCenterBtn>(name, parent, null, key).action = action;
	}
}
