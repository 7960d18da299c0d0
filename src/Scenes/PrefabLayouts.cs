/*
 * Each public method builds one object tree through the Layout helpers and fills its component's
 * fields with clips, fonts, textures or dialogs. It then returns the root GameObject as a plain
 * Object. GameResourcesData calls the two private builders and keeps the dialogs they return in
 * its fields. Those dialogs are given no parent here, so they stand as roots of their own rather
 * than children of the data object.
 */
using UnityEngine;

/// <summary>
/// The prefabs the game's singletons load from Resources: the sound player and the resources data.
/// </summary>
public static class PrefabLayouts {
	public static Object AudioFx() {
		var fx = Layout.Object("AudioFx").AddComponent<AudioFx>();
		fx.passClip = Layout.Clip("pass");
		fx.failClip = Layout.Clip("fail");
		fx.clickClip = Layout.Clip("click");
		fx.eatCoinClip = new AudioClipList { clips = new[] { Layout.Clip("coin1"), Layout.Clip("coin2"), Layout.Clip("coin3") } };
		fx.eatGoldClip = Layout.Clip("gold");
		fx.eatItemClip = Layout.Clip("item");
		fx.rewardClip = Layout.Clip("reward");
		fx.gachaResultClip = Layout.Clip("gacha_result");
		fx.gachaSpinClip = Layout.Clip("gacha_spin");
		fx.selectCharacter = Layout.Clip("select_character");
		// Music 0 for the menus, 1 for play, 2 for the gacha and achievements.
		fx.bgmControl = Layout.Object("Bgm", fx.transform).AddComponent<PfBgmControl>();
		fx.bgmControl.bgmList = new[] { Layout.Clip("bgm_title"), Layout.Clip("bgm_play"), Layout.Clip("bgm_gacha") };
		return fx.gameObject;
	}

	public static Object GameResourcesData() {
		var data = Layout.Object("GameResourcesData").AddComponent<GameResourcesData>();
		data.androidRateUrl = "https://play.google.com/store/apps/details?id=com.example.pageflipper2";
		data.defaultFont = new Font { name = "default" };
		data.numberFont = new Font { name = "number" };
		// The {0:000} format pads i to three digits, so i = 7 gives "char007" and the names run
		// char001 to char030; they are appended in that order, so list index 0 holds char001.
		for (int i = 1; i <= 30; i++) {
			data.characterTextures.Add(Layout.Texture(string.Format("char{0:000}", i)));
		}
		data.guidePopup = GuidePopup();
		data.gameCenterDlg = GameCenterDlg();
		return data.gameObject;
	}

	static PopupMessage GuidePopup() {
		var popup = Layout.Image("GuidePopup", null, 720, 1280).gameObject.AddComponent<PopupMessage>();
		Layout.Text("Guide", popup.transform, "", "Guide/Text");
		return popup;
	}

	static GameCenterDlg GameCenterDlg() {
		var dlg = Layout.Image("GameCenterDlg", null, 600, 600).gameObject.AddComponent<GameCenterDlg>();
		var tr = dlg.transform;
		Layout.Text("Title", tr, "", "GameCenter/Title");
		// The handler argument is null, so these buttons carry no click listener from here; what
		// each one is for is kept only in the action set right after it is made.
		Layout.Button<GameCenterBtn>("LeaderboardBtn", tr, null, "GameCenter/Leaderboard").action = GameCenterBtn.Action.LeaderBoard;
		Layout.Button<GameCenterBtn>("AchievementsBtn", tr, null, "GameCenter/Achievements").action = GameCenterBtn.Action.Achievements;
		Layout.Button<GameCenterBtn>("LogoutBtn", tr, null, "GameCenter/Logout").action = GameCenterBtn.Action.Logout;
		dlg.closeBtn = Layout.Button("CloseBtn", tr, null, "Popup/Close");
		return dlg;
	}
}
