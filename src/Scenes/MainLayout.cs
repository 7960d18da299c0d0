using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The title screen: the jumping character, the mode buttons, the menu buttons, the gift box,
/// the game center buttons, the in-scene shop and the daily bonus wheel.
/// </summary>
public static class MainLayout {
	public static void Build() {
		var scene = Layout.Scene<MainScene>(MainScene.sceneName);
		var tr = scene.mainCanvas.transform;
		scene.playerView = Layout.PlayerView("Player", null);
		scene.versionText = Layout.Text("VersionText", tr);

		Layout.Button("EasyBtn", tr, scene.OnStartGameEasyBtn, "Main/Easy");
		Layout.Button("NormalBtn", tr, scene.OnStartGameNormalBtn, "Main/Normal");
		Layout.Button("HardBtn", tr, scene.OnStartGameHardBtn, "Main/Hard");
		Layout.Button("AchievementsBtn", tr, scene.OnAchievementsBtn, "Main/Achievements");
		Layout.Button("SettingsBtn", tr, scene.OnSettingsBtn, "Main/Settings");
		Layout.Button("ShopBtn", tr, () => scene.OnShopBtn(true), "Main/Shop");
		Layout.Button("HelpBtn", tr, scene.OnHelpBtn, "Main/Help");
		Layout.Button("HomePageBtn", tr, scene.OnHomePageBtn, "Main/HomePage");
		Layout.Button("PrivacyPolicyBtn", tr, scene.OnPrivacyPolicyBtn, "Main/PrivacyPolicy");
		var gift = Layout.Button<AdsButtonForCoins>("GiftBtn", tr, null, "Main/Gift");
		gift.text = Layout.Text("Countdown", gift.transform);
		GameCenterButtons(tr);

		scene.shopMgr = PopupLayouts.Shop("ShopPopup", tr);
		scene.shopMgr.gameObject.SetActive(false);
		scene.dailyBonus = DailyBonus(scene.popupCanvas.transform);
	}

	/// <summary>
	/// The login button opens the game center dialog once connected; the leaderboard and
	/// achievements buttons slide in while connected.
	/// </summary>
	static void GameCenterButtons(Transform parent) {
		Layout.Button<GameCenterBtn>("GameCenterBtn", parent, null, "Main/GameCenter").action = GameCenterBtn.Action.LoginOrGameCenter;
		var menu = Layout.Rect("GameCenterMenu", parent, 300, 0, 120, 240);
		menu.gameObject.AddComponent<ShowIfConnected>().deltaPos = new Vector2(200, 0);
		Layout.Button<GameCenterBtn>("LeaderboardBtn", menu, null, "GameCenter/Leaderboard").action = GameCenterBtn.Action.LeaderBoard;
		Layout.Button<GameCenterBtn>("GameAchievementsBtn", menu, null, "GameCenter/Achievements").action = GameCenterBtn.Action.Achievements;
	}

	static DailyBonusPopup DailyBonus(Transform parent) {
		var popup = Layout.Image("DailyBonusPopup", parent, 720, 1280).gameObject.AddComponent<DailyBonusPopup>();
		var tr = popup.transform;
		Layout.Text("Title", tr, "", "DailyBonus/Title");
		popup.wheel = GachaLayout.Wheel(tr);
		popup.coinImages = new Sprite[4];
		for (int i = 0; i < popup.coinImages.Length; i++) {
			popup.coinImages[i] = Layout.Sprite("bonus_coin" + (i + 1));
		}
		popup.startBtn = Layout.Button<ButtonControl>("StartBtn", tr, null, "DailyBonus/Start");
		popup.resultPopup = Result(tr);
		// TryShow opens it on the first start of a day.
		popup.gameObject.SetActive(false);
		return popup;
	}

	/// <summary>
	/// Left active: its Awake hides it when the wheel popup first opens.
	/// </summary>
	static DailyBonusResultPopup Result(Transform parent) {
		var popup = Layout.Image("ResultPopup", parent, 600, 600).gameObject.AddComponent<DailyBonusResultPopup>();
		var tr = popup.transform;
		popup.shineFx = Layout.Object("Shine", tr).transform;
		Layout.Image("Ring1", popup.shineFx, 600, 600);
		Layout.Image("Ring2", popup.shineFx, 600, 600);
		popup.starsFx = Layout.Object("Stars", tr).transform;
		for (int i = 0; i < 5; i++) {
			Layout.Image("Star" + i, popup.starsFx, 40, 40).transform.localPosition = new Vector3(i * 120 - 240, 250, 0);
		}
		popup.itemImage = Layout.Image("ItemImage", tr, 150, 150);
		popup.itemText = Layout.Text("ItemText", tr);
		return popup;
	}
}
