/*
 * Builds the play scene in code. Build sets up a top-down camera, an inactive holder for
 * templates, and a background camera and mesh far below the field, then the play control and the
 * results screen. PlayControl wires the logic components, the play ground from Ground, the page
 * manager and the canvas UI. Ground has to run before the page builder is set up, because the
 * pages hang under the play ground. NewRecordPopup and ShareScorePopup build popups at the scene
 * root and share their buttons through ShareButtons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play scene: the play field seen from above, the play UI, the continue dialog and the
/// results; and the new-record and share-score popups.
/// </summary>
public static class PlayLayout {
	public static void Build() {
		var scene = Layout.Scene<PlayScene>(PlayScene.sceneName);
		// The camera looks down at the page: the ground lies at y = 0, the page's y runs along z.
		var cam = scene.mainCanvas.worldCamera;
		// The camera sits 10 above the point (2.5, 0, 2.5) and is turned 90 degrees about x to
		// look straight down. A size of 4.5 shows 9 units of field from top to bottom.
		cam.transform.position = new Vector3(2.5f, 10, 2.5f);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.orthographicSize = 4.5f;

		// Templates the play field clones; kept under an inactive holder so they never show.
		var prefabs = Layout.Object("Prefabs");
		// The holder is made inactive before anything is added, so no template under it is ever
		// active in the hierarchy and none of their Awake methods run while they sit there.
		prefabs.SetActive(false);

		// Untagged, so it does not also carry the MainCamera tag that Layout.Scene gives the play
		// camera.
		var bgCam = Layout.Camera("BackgroundCamera", "Untagged");
		// This camera sits 100 below the field and 10 back along z. With the default rotation it
		// looks along +z at the background mesh at z = 0.
		bgCam.transform.position = new Vector3(0, -100, -10);
		bgCam.orthographicSize = 5;
		scene.backgroundMesh = Layout.Mesh("Background", null);
		scene.backgroundMesh.transform.position = new Vector3(0, -100, 0);
		// The scaler is given the background camera to size the mesh against.
		scene.backgroundMesh.gameObject.AddComponent<ScaleObjectToScreenSize>().refCamera = bgCam;
		// Three background materials, in the order easy, normal, hard.
		scene.backgroundMaterials = new[] { Layout.Material("bg_easy"), Layout.Material("bg_normal"), Layout.Material("bg_hard") };

		scene.playScene = PlayControl(scene, prefabs.transform);
		scene.gameOverScene = GameOver(scene, bgCam);
	}

	static GameObject Fx(string name, Transform parent) {
		var go = Layout.Mesh(name, parent).gameObject;
		go.SetActive(false);
		return go;
	}

	static PlaySceneControl PlayControl(PlayScene scene, Transform prefabs) {
		var control = Layout.Object("PlaySceneControl").AddComponent<PlaySceneControl>();
		// The start logic, the mode logic and the input control are all components on the
		// PlaySceneControl object itself.
		control.startLogic = control.gameObject.AddComponent<ArcadePlayLogic>();
		control.modeLogic = control.gameObject.AddComponent<ArcadeMode>();
		control.inputControl = control.gameObject.AddComponent<InputControl>();
		// Ground runs before the page builder below, which parents its Pages object to the play
		// ground's transform.
		control.playGround = Ground(control, prefabs);

		var pm = Layout.Object("PageManager");
		control.pageManager = pm.AddComponent<PageManager>();
		var builder = pm.AddComponent<PageBuilder>();
		// The flipped page lies on the ground: it turns about the page's far edge.
		builder.pagesLink = Layout.Object("Pages", control.playGround.transform).transform;
		builder.pagesLink.localPosition = new Vector3(0, 0, 5);
		// Both page templates are built inside the inactive prefabs holder.
		builder.page1Prefab = Layout.Mesh("PageFront", prefabs).gameObject;
		builder.page2Prefab = Layout.Mesh("PageBack", prefabs).gameObject;
		builder.gridPatternTex = Layout.Texture("grid_pattern");

		var canvas = scene.mainCanvas.transform;
		// The input rect covers the whole canvas at the screen size of build time, and
		// InvisibleUIGraphic is added to it.
		control.inputControl.inputArea = Layout.Rect("InputArea", canvas, 0, 0, Screen.width, Screen.height);
		control.inputControl.inputArea.gameObject.AddComponent<InvisibleUIGraphic>();
		// An empty full-screen rect that UI effects are placed under.
		control.uiFxRoot = Layout.Rect("UIFx", canvas, 0, 0, Screen.width, Screen.height);
		control.playUI = PlayUI(canvas);
		control.comboPlayFx = Combo(canvas);
		control.continueDlg = ContinueDlg(scene.popupCanvas.transform);
		return control;
	}

	static PlayGround Ground(PlaySceneControl control, Transform prefabs) {
		var ground = Layout.Object("PlayGround").AddComponent<PlayGround>();
		var t = ground.transform;

		ground.itemFactory = Layout.Object("ItemFactory", t).AddComponent<ItemFactory>();
		// There is one template per type from 1 to ItemIdEnd - 1. Index i holds type i + 1, so the
		// value 0 gets no template.
		ground.itemFactory.itemPrefabs = new GameObject[(int)ItemType.ItemIdEnd - 1];
		for (int i = 0; i < ground.itemFactory.itemPrefabs.Length; i++) {
			var type = (ItemType)(i + 1);
			// Each template is named after its type and built inside the inactive holder. Its mesh
			// is added as a child named mesh.
			var item = Layout.Object(type.ToString(), prefabs).AddComponent<ItemControl>();
			item.itemType = type;
			// Coins spin; power-ups bob up and down.
			item.rotationMotion = type < ItemType.ItemIdStart;
			Layout.Mesh("mesh", item.transform);
			ground.itemFactory.itemPrefabs[i] = item.gameObject;
		}

		ground.positionMarks = Layout.Object("PlayerPositionMarks", t).AddComponent<PlayerPositionMarks>();
		// The position mark template is a mesh under the inactive holder.
		ground.positionMarks.prefab = Layout.Mesh("PositionMark", prefabs).gameObject;
		ground.positionMarks.highlightTexture = Layout.Texture("position_highlight");

		var page = Layout.Object("GroundPage", t).AddComponent<GroundPage>();
		page.groundRenderer1 = Layout.Mesh("Ground1", page.transform);
		page.groundRenderer2 = Layout.Mesh("Ground2", page.transform);
		// Mesh made a separate material for each renderer, so this texture is set on Ground2 only.
		page.groundRenderer2.sharedMaterial.mainTexture = Layout.Texture("check_pattern");
		page.holeMark = Layout.Mesh("HoleMark", page.transform).transform;

		var hole = Layout.Object("TearedHole", t).AddComponent<TearedHole>();
		hole.material = Layout.Material("teared_hole");
		hole.leftMesh = Layout.Mesh("Left", hole.transform);
		hole.rightMesh = Layout.Mesh("Right", hole.transform);
		hole.backMesh = Layout.Mesh("Back", hole.transform);
		hole.frontMesh = Layout.Mesh("Front", hole.transform);
		hole.holeMesh = Layout.Mesh("Hole", hole.transform);
		// The hole is built inactive and handed to the control as holeLink.
		hole.gameObject.SetActive(false);
		control.holeLink = hole;

		var view = Layout.PlayerView("Player", t);
		// PlayerControl goes on the player view's own object, next to the PlayerView component.
		control.playerControl = view.gameObject.AddComponent<PlayerControl>();
		// The three effects are meshes under the player view. Fx leaves each one inactive.
		control.playerControl.barrierFx = Fx("BarrierFx", view.transform);
		control.playerControl.barrierOffFx = Fx("BarrierOffFx", view.transform);
		control.playerControl.magnetFx = Fx("MagnetFx", view.transform);
		return ground;
	}

	static Transform Panel(string name, Transform parent, float y, Vector3 direction) {
		// Every panel spans the screen width and is 200 high, centred at the given y. The
		// direction is passed to its UIShowHideControl.
		var panel = Layout.Add<UIShowHideControl>(name, parent, 0, y, Screen.width, 200);
		panel.direction = direction;
		return panel.transform;
	}

	static PlaySceneUI PlayUI(Transform canvas) {
		var ui = Layout.Add<PlaySceneUI>("PlayUI", canvas, 0, 0, Screen.width, Screen.height);
		ui.uiGroup = Layout.Add<UIShowHideGroup>("UIGroup", ui.transform, 0, 0, Screen.width, Screen.height);
		// Both UI groups, here and on the results screen, are set to manual mode.
		ui.uiGroup.manualMode = true;
		// The top panel is centred at y = 540. On a screen 1280 high, where the canvas top is at
		// 640, that leaves it 100 from the top edge.
		var top = Panel("TopPanel", ui.uiGroup.transform, 540, Vector3.down);
		ui.scoreText = Layout.Text("ScoreText", top, "0");
		ui.coinText = Layout.Text("CoinText", top, "0");
		ui.pageNumText = Layout.Text("PageNumText", top);

		// The paused screen covers the whole canvas and holds the paused caption. It hangs from
		// the play UI, not from uiGroup.
		ui.pausedScreenFader = Layout.Image("PausedScreen", ui.transform, Screen.width, Screen.height).gameObject;
		Layout.Text("PausedText", ui.pausedScreenFader.transform, "", "Play/Paused");
		ui.pauseBtn = Layout.Button<UIShowHideControl>("PauseBtn", ui.transform, ui.OnPauseBtn, "Play/Pause");
		ui.resumeBtn = Layout.Button<UIShowHideControl>("ResumeBtn", ui.transform, ui.OnResumeBtn, "Play/Resume");
		// Pause and resume share one spot at (300, 560), and both are given the direction down.
		ui.pauseBtn.transform.localPosition = ui.resumeBtn.transform.localPosition = new Vector3(300, 560, 0);
		ui.pauseBtn.direction = ui.resumeBtn.direction = Vector3.down;
		return ui;
	}

	static ComboPlayFx Combo(Transform canvas) {
		var fx = Layout.Add<ComboPlayFx>("ComboFx", canvas, 0, 200);
		fx.image = Layout.Image("ComboImage", fx.transform);
		fx.imgChar = Layout.Add<RawImage>("ComboChar", fx.image.transform);
		fx.txtCommand = Layout.Text("ComboText", fx.image.transform);
		// There are seven combo sprites: index i holds the one named combo(i + 1), so index 0 is
		// combo1 and index 6 is combo7.
		fx.comboSprites = new Sprite[7];
		for (int i = 0; i < fx.comboSprites.Length; i++) {
			fx.comboSprites[i] = Layout.Sprite("combo" + (i + 1));
		}
		// The particle slot is a plain empty object.
		fx.particle = Layout.Object("Particle", fx.transform);
		return fx;
	}

	static ContinueGameDlg ContinueDlg(Transform popupCanvas) {
		var dlg = Layout.Add<ContinueGameDlg>("ContinueGameDlg", popupCanvas, 0, 0, 600, 600);
		Layout.Text("Title", dlg.transform, "", "Play/ContinueTitle");
		dlg.continueBtn = Layout.Button<AdsButton>("ContinueBtn", dlg.transform, null, "Play/ContinueByAds");
		dlg.coinBtn = Layout.Button<ButtonControl>("CoinBtn", dlg.transform);
		// This text has no key, so it starts empty and gets no LocalizedText.
		dlg.txtCoinBtn = Layout.Text("Text", dlg.coinBtn.transform);
		dlg.exitBtn = Layout.Button<ButtonControl>("ExitBtn", dlg.transform, null, "Play/Exit");
		// The dialog is built hidden on the popup canvas.
		dlg.gameObject.SetActive(false);
		return dlg;
	}

	static GameOverScene GameOver(PlayScene scene, Camera bgCam) {
		var over = Layout.Add<GameOverScene>("GameOver", scene.mainCanvas.transform, 0, 0, Screen.width, Screen.height);
		// The results screen is given the background camera.
		over.backgroundCam = bgCam;
		// The results character stands before the background camera's raised place.
		over.characterLink = Layout.PlayerView("ResultCharacter", null);
		// At z = -5 the character stands between the background camera at z = -10 and the
		// background mesh at z = 0. Having no parent, it sits at the scene root.
		over.characterLink.transform.position = new Vector3(0, -90, -5);
		over.uiGroup = Layout.Add<UIShowHideGroup>("ResultUI", over.transform, 0, 0, Screen.width, Screen.height);
		over.uiGroup.manualMode = true;

		// The three result panels are centred at y = 400, 150 and -300, with the directions left,
		// right and up.
		var score = Panel("ScorePanel", over.uiGroup.transform, 400, Vector3.left);
		Layout.Text("ScoreLabel", score, "", "Play/Score");
		over.scoreLink = Layout.Text("ScoreText", score);
		over.scoreBonusCharImg = Layout.Add<RawImage>("ScoreBonusChar", score);
		over.scoreBonusText = Layout.Text("ScoreBonusText", score);
		Layout.Text("BestScoreLabel", score, "", "Play/BestScore");
		over.bestScoreLink = Layout.Text("BestScoreText", score);

		var coin = Panel("CoinPanel", over.uiGroup.transform, 150, Vector3.right);
		Layout.Text("CoinLabel", coin, "", "Play/Coins");
		over.coinCountLink = Layout.Text("CoinText", coin);
		over.coinBonusCharImg = Layout.Add<RawImage>("CoinBonusChar", coin);
		over.coinBonusText = Layout.Text("CoinBonusText", coin);
		// The coin doubling image is a 100x100 image inside the coin panel.
		over.coinx2ByAds = Layout.Image("CoinX2", coin);

		var buttons = Panel("ButtonPanel", over.uiGroup.transform, -300, Vector3.up);
		Layout.Button("RestartBtn", buttons, scene.OnStartGameBtn, "Play/Restart");
		Layout.Button("HomeBtn", buttons, over.OnHomeBtn, "Play/Home");
		Layout.Button("CharBtn", buttons, scene.OnCharBtn, "Play/Characters");
		// Restart, home, characters, gacha, achievements, share and leaderboard all go in the
		// button panel, all at its centre.
		over.gachaBtn = Layout.Button<GachaButton>("GachaBtn", buttons, null, "Play/Gacha");
		over.achievementsBtn = Layout.Button<AchievementsButton>("AchievementsBtn", buttons, scene.OnAchievementsBtn, "Play/Achievements");
		// The achievements button's badge is a child image, with its count text under the badge.
		over.achievementsBtn.newCount = Layout.Image("NewCount", over.achievementsBtn.transform).transform;
		over.achievementsBtn.newCountText = Layout.Text("Text", over.achievementsBtn.newCount);
		over.shareBtn = Layout.Button<ButtonControl>("ShareBtn", buttons, null, "Play/Share");
		// The leaderboard button is given its action directly, with no click handler here.
		Layout.Button<GameCenterBtn>("LeaderboardBtn", buttons, null, "Play/Leaderboard").action = GameCenterBtn.Action.LeaderBoard;
		return over;
	}

	static void ShareButtons(SharePopupBase p) {
		// The two network buttons get neither a label nor a handler here. The share button gets
		// only a label.
		p.facebookBtn = Layout.Button("FacebookBtn", p.transform);
		p.twitterBtn = Layout.Button("TwitterBtn", p.transform);
		p.shareBtn = Layout.Button("ShareBtn", p.transform, null, "Play/Share");
		// Close is wired to the popup's own OnCloseBtn.
		Layout.Button("CloseBtn", p.transform, p.OnCloseBtn, "Play/Close");
	}

	public static Object NewRecordPopup() {
		// With no parent, the popup is created at the scene root as a 600x800 rect. Its GameObject
		// is returned as a UnityEngine.Object.
		var p = Layout.Add<NewRecordPopup>("NewRecordPopup", null, 0, 0, 600, 800);
		Layout.Text("Title", p.transform, "", "Play/NewRecord");
		p.messageText = Layout.Text("MessageText", p.transform);
		p.rewardText = Layout.Text("RewardText", p.transform);
		p.adsBtn = Layout.Button<AdsButton>("AdsBtn", p.transform, null, "Play/DoubleReward");
		ShareButtons(p);
		return p.gameObject;
	}

	public static Object ShareScorePopup() {
		// Unlike the new record popup, this one has no title, reward text or ads button. It has
		// only the message and the shared buttons.
		var p = Layout.Add<ShareScorePopup>("ShareScorePopup", null, 0, 0, 600, 800);
		p.messageText = Layout.Text("MessageText", p.transform);
		ShareButtons(p);
		return p.gameObject;
	}
}
