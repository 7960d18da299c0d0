/*
 * Register pairs each scene name and each prefab path with the method that builds it, and hands
 * every pair to EngineHost. Scenes use their scene classes' sceneName constants, except the common
 * UI scene.
 */
using UnityEngine;

/// <summary>
/// The build settings: every scene the game loads by name and every prefab it loads from
/// Resources, each built by its layout.
/// </summary>
public static class BuildSettings {
	public static void Register() {
		EngineHost.RegisterScene(MainScene.sceneName, MainLayout.Build);
		EngineHost.RegisterScene(LoadingScene.sceneName, LoadingLayout.Build);
		EngineHost.RegisterScene(CharScene.sceneName, CharLayout.Build);
		EngineHost.RegisterScene(PlayScene.sceneName, PlayLayout.Build);
		EngineHost.RegisterScene(GachaScene.sceneName, GachaLayout.Build);
		EngineHost.RegisterScene(AchievementsScene.sceneName, AchievementsLayout.Build);
		EngineHost.RegisterScene(SettingsScene.sceneName, SettingsLayout.Build);
		// This literal must match the name that CommonUiLayout.Build passes to Layout.Scene,
		// because no constant ties the two together.
		EngineHost.RegisterScene("CommonUi", CommonUiLayout.Build);

		EngineHost.RegisterPrefab("AudioFx", PrefabLayouts.AudioFx);
		EngineHost.RegisterPrefab("GameResourcesData", PrefabLayouts.GameResourcesData);
		// Popup paths carry the prefab_ui/ folder prefix. The last two popups are built by
		// PlayLayout, not PopupLayouts.
		EngineHost.RegisterPrefab("prefab_ui/MessagePopup", PopupLayouts.MessagePopup);
		EngineHost.RegisterPrefab("prefab_ui/YesNoPopup", PopupLayouts.YesNoPopup);
		EngineHost.RegisterPrefab("prefab_ui/ShopPopup", PopupLayouts.ShopPopup);
		EngineHost.RegisterPrefab("prefab_ui/LoadingPopup", PopupLayouts.LoadingPopup);
		EngineHost.RegisterPrefab("prefab_ui/LogViewPopup", PopupLayouts.LogViewPopup);
		EngineHost.RegisterPrefab("prefab_ui/NewRecordPopup", PlayLayout.NewRecordPopup);
		EngineHost.RegisterPrefab("prefab_ui/ShareScorePopup", PlayLayout.ShareScorePopup);
	}
}
