/*
 * Plays the game end to end through its scenes, with one test per feature. Each test loads scenes,
 * clicks objects by name, presses the back key, sends pointer events to event triggers and steps
 * frames, then checks scene names, texts, coins, saved prefs and the log. The helpers build on
 * each other: ToChar leads from Main to the character scene, ToPlay goes into the play scene,
 * PlayPage clears one page, and PlayToResults chains them to reach the results. The constructor
 * fixes the culture and clears the scene back-links. Dispose restores the culture and fails the
 * test if any exception was logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test per job of the game (see the jobs list), each played through the scenes the way the
/// start plays them: clicks by name, the back key, taps and drags to the event triggers.
/// </summary>
public class JobTests : GameTest, IDisposable
{
	/// <summary>
	/// The guide text shown on the first play and from the help button. Tests look for it among the
	/// active texts to tell whether the guide is open.
	/// </summary>
	static readonly string guide = "Tap a cell to move there. Stand on the hole of each page as it flips, and pick up coins and items on the way.";

	/// <summary>
	/// The cultures in force before the constructor changes them, kept so Dispose can put them back
	/// for later tests.
	/// </summary>
	readonly CultureInfo culture = CultureInfo.CurrentCulture, uiCulture = CultureInfo.CurrentUICulture;

	public JobTests()
	{
		// An English system: the texts come from translations/English.
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		// Statics that remember where a scene came from; cleared so no test depends on another.
		LoadingScene.prevSceneName = LoadingScene.nextSceneName = null;
		// Only non-public statics whose names start with "back" are cleared, so a renamed field of
		// this kind would drop out of the reset.
		foreach (var t in new[] { typeof(CharScene), typeof(GachaScene), typeof(AchievementsScene), typeof(SettingsScene) })
			t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
				.Where(f => f.Name.StartsWith("back")).ToList().ForEach(f => f.SetValue(null, null));
	}

	// A job that throws inside the game's code (logged, the frame goes on) fails too.
	public void Dispose()
	{
		// The cultures are restored before the exception check, so a failing assert there still
		// leaves later tests with the system culture.
		CultureInfo.CurrentCulture = culture;
		CultureInfo.CurrentUICulture = uiCulture;
		AssertNoExceptions();
	}

	#region helpers
	/// <summary>
	/// Returns a live object of the type, or null if there is none.
	/// </summary>
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	/// <summary>
	/// Takes the last active object of that name, the same choice Click makes, so both helpers
	/// agree when a name repeats.
	/// </summary>
	static GameObject Obj(string name) { return ActiveObjects().LastOrDefault(o => o.name == name); }
	static string Scene { get { return SceneManager.GetActiveScene().name; } }
	static int Coins { get { return GameData.Instance.CoinCount; } }

	/// <summary>
	/// Escape is pressed, and one frame runs so the scene's key handling sees it.
	/// </summary>
	static void Key()
	{
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame(FrameTime);
	}

	/// <summary>
	/// Clicks an object reached by reference rather than by name, such as one buy button among six
	/// shop rows with the same layout.
	/// </summary>
	static void ClickOn(Component c)
	{
		foreach (var h in c.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(EventSystem.current));
		EngineHost.Frame(FrameTime);
	}

	/// <summary>
	/// Collects every active, enabled trigger, so a tap or drag needs no knowledge of which object
	/// listens.
	/// </summary>
	static EventTrigger[] Triggers()
	{
		return ActiveObjects().Select(go => go.GetComponent<EventTrigger>()).Where(et => et != null && et.enabled).ToArray();
	}

	// A tap on the screen point of a place on the play field, as the start's tapcell.
	static void Tap(Vector3 world)
	{
		// Converts the world point to a screen point through the main camera, so the pointer data
		// carries screen coordinates like a real touch.
		var p = Camera.main.WorldToScreenPoint(world);
		var data = new PointerEventData(EventSystem.current) { position = new Vector2(p.x, p.y), pressPosition = new Vector2(p.x, p.y) };
		// Down and up are separated by a frame, so the press spans at least one update before it
		// is released.
		foreach (var et in Triggers()) et.OnPointerDown(data);
		EngineHost.Frame(FrameTime);
		foreach (var et in Triggers()) et.OnPointerUp(data);
		EngineHost.Frame(FrameTime);
	}

	static void Drag(float dx)
	{
		// A drag of dx pixels in four equal steps from the fixed point (360, 640). For example,
		// Drag(-128) sends four moves of -32 px, each followed by a frame.
		var data = new PointerEventData(EventSystem.current) { position = new Vector2(360, 640), delta = new Vector2(dx / 4, 0) };
		foreach (var et in Triggers()) et.OnPointerDown(data);
		for (int i = 0; i < 4; i++) {
			foreach (var et in Triggers()) et.OnDrag(data);
			EngineHost.Frame(FrameTime);
		}
		// The drag ends with its own frame before the caller checks the result.
		foreach (var et in Triggers()) et.OnEndDrag(data);
		EngineHost.Frame(FrameTime);
	}

	// Main (the back key closes the daily bonus), a mode button, the loading, the characters.
	static void ToChar(string modeBtn = "EasyBtn")
	{
		Load("Main");
		Key();
		Click(modeBtn);
		// Three seconds cover the loading scene: Job03 sees Loading at 0.5 s and Char by 3 s.
		Frames(3);
		Assert.Equal("Char", Scene);
	}

	// On to the play scene; the back key closes the guide of the first play.
	static PlaySceneControl ToPlay()
	{
		Click("PlayBtn");
		Frames(2);
		Assert.Equal("Play", Scene);
		// The guide must be on screen, so ToPlay only fits the first play on the fresh profile the
		// base constructor leaves.
		Assert.Contains(guide, Texts());
		Key();
		return Find<PlaySceneControl>();
	}

	static ContinueGameDlg WaitContinue(PlaySceneControl control)
	{
		// With no taps, the next page flip is a miss and raises the dialog, so up to 20 s of real
		// time are allowed.
		FramesUntil(() => control.continueDlg.gameObject.activeSelf, 20);
		Frames(1);
		return control.continueDlg;
	}

	// Plays the front page well: taps every coin on it, then its hole, and waits for the flip.
	static void PlayPage()
	{
		// The page in front now. The final wait ends once the manager has a different front page,
		// that is, after the flip.
		var page = PageManager.Instance.FirstPage;
		// Built again on each call: uneaten items that carry coins, so later calls shrink as taps
		// eat them.
		Func<List<ItemControl>> coins = () => {
			var list = new List<ItemControl>();
			PlayGround.Instance.ForEachItems(ic => { if (!ic.IsEaten && ic.CoinCount > 0) list.Add(ic); });
			return list;
		};
		// Coin taps start only once every coin item reports IsAppeared.
		FramesUntil(() => coins().All(ic => ic.IsAppeared));
		// The list is taken once before the loop, so eating a coin does not change what is
		// iterated.
		foreach (var ic in coins()) Tap(ic.transform.position);
		// Last comes the hole cell from the page setup, where the player has to stand when the
		// page flips.
		Tap(PlayGround.CellPosAt(page.PageSetup.holex, page.PageSetup.holey));
		FramesUntil(() => PageManager.Instance.FirstPage != page);
	}

	// The start's command file: plays a first game and exits at the continue dialog.
	static GameOverScene PlayToResults()
	{
		// Clears page 1, lets page 2 be missed, and takes the continue dialog's exit button. The
		// button name is read from the dialog itself.
		ToChar();
		var control = ToPlay();
		PlayPage();
		Click(WaitContinue(control).exitBtn.name);
		Frames(1);
		return Find<GameOverScene>();
	}
	#endregion

	[Fact]
	public void Job01_TitleScreen()
	{
		bool quit = false;
		// Application.Quit reaches this host hook, so the test sees the quit without ending the
		// process.
		EngineHost.onQuit = () => quit = true;
		Load("Main");
		Frames(0.5f);
		var main = Find<MainScene>();
		Assert.Equal(CurrentBundleVersion.version, main.versionText.text);
		// With the default current character 0, the title shows the first character's texture.
		Assert.Equal("char001", main.playerView.GetCharacterTexture().name);
		Assert.True(Heyzap.HZBannerAd.shown);
		Assert.Equal("bgm_title", AudioFx.Instance.bgmControl.GetComponent<AudioSource>().lastPlayed.name);
		Assert.True(main.dailyBonus.gameObject.activeSelf);
		// The first back key only closes the daily bonus. The quit prompt needs a second press.
		Key();
		Assert.False(main.dailyBonus.gameObject.activeSelf);
		Assert.DoesNotContain("Do you want to quit the game?", Texts());
		Key();
		Frames(0.5f);
		Assert.Contains("Do you want to quit the game?", Texts());
		Click("NoBtn");
		Frames(0.5f);
		Assert.DoesNotContain("Do you want to quit the game?", Texts());
		// The prompt is opened again, and this time it is confirmed.
		Key();
		Click("YesBtn");
		Assert.True(quit);
	}

	[Fact]
	public void Job02_DailyBonus()
	{
		Load("Main");
		var popup = Find<MainScene>().dailyBonus;
		Assert.True(popup.gameObject.activeSelf);
		Click("StartBtn");
		FramesUntil(() => popup.resultPopup.gameObject.activeSelf);
		// The bonus pays 100 to 4000 coins onto an empty balance, so the balance equals the prize.
		Assert.InRange(Coins, 100, 4000);
		Frames(0.5f);
		// N0 under en-US adds thousands separators, for example 1,500.
		Assert.Equal(Coins.ToString("N0"), popup.resultPopup.itemText.text);
		FramesUntil(() => !popup.gameObject.activeSelf);
		// After a restart the popup stays closed, so the claim must be stored in the player prefs.
		Restart();
		Load("Main");
		Frames(0.5f);
		Assert.False(Find<MainScene>().dailyBonus.gameObject.activeSelf);
	}

	[Fact]
	public void Job03_StartGameThroughLoading()
	{
		Load("Main");
		Key();
		Click("HardBtn");
		Frames(0.5f);
		Assert.Equal("Loading", Scene);
		var manga = Find<LoadingScene>().img_manga;
		Assert.True(manga.gameObject.activeSelf);
		// The loading picture is one of five sprites named 001 to 005.
		Assert.Matches("^00[1-5]$", manga.sprite.name);
		// At 0.5 s plus 2.5 s, loading has handed over to Char with the mode from the clicked
		// button.
		Frames(2.5f);
		Assert.Equal("Char", Scene);
		Assert.Equal(GameMode.HardMode, GameData.Instance.currentGameSetup.gameMode);
	}

	[Fact]
	public void Job04_Characters()
	{
		// Index 1 is owned in addition to index 0, so two of the 30 characters are owned.
		GameData.Instance.SetHasCharacter(1, true);
		ToChar();
		var scene = Find<CharScene>();
		Assert.Equal("Rookie", scene.charNameText.text);
		Assert.Equal("2<size=40>/30</size>", scene.charNumText.text);
		// One slot per -128 px drag. Index 1 is owned, so it becomes the current character.
		Drag(-128);
		Assert.Equal(1, GameData.Instance.CurrentCharacter);
		Assert.Equal("Scout", scene.charNameText.text);
		Assert.True(scene.playBtn.interactable);
		// Index 2 is not owned: the name and description change, but CurrentCharacter stays 1 and
		// play is disabled.
		Drag(-128);
		Assert.Equal("Runner", scene.charNameText.text);
		Assert.Equal("Items last 5% longer", scene.charDescText.text);
		Assert.Equal(1, GameData.Instance.CurrentCharacter);
		Assert.False(scene.playBtn.interactable);
		// The ads button sets the flag for a doubled start and then disables itself.
		Click("AdsBtn");
		Assert.True(GameData.Instance.currentGameSetup.x2ByStartAds);
		Assert.False(scene.adsBtn.Button.interactable);
		Click("HomeBtn");
		Frames(1);
		Assert.Equal("Main", Scene);
	}

	[Fact]
	public void Job05_Play()
	{
		ToChar();
		var control = ToPlay();
		Assert.DoesNotContain(guide, Texts());
		PlayPage();
		PlayPage();
		Assert.True(control.ScoreCount > 0);
		Assert.Equal(control.ScoreCount.ToString("N0"), control.playUI.scoreText.text);
		Assert.Equal(control.CoinCount.ToString("N0"), control.playUI.coinText.text);
		// Two cleared pages show as 2p.
		Assert.Equal("2p", control.playUI.pageNumText.text);
		Assert.Equal("GOOD", control.comboPlayFx.txtCommand.text);
		Click("PauseBtn");
		Assert.True(control.IsPaused());
		// The back key resumes a paused game.
		Key();
		Assert.False(control.IsPaused());
		// Losing focus pauses the game like the pause button does.
		EngineHost.SetFocus(false);
		EngineHost.Frame(FrameTime);
		Assert.True(control.IsPaused());
		Click("ResumeBtn");
		Assert.False(control.IsPaused());
		// The pause button and the lost focus are logged as pauses, the resume is not.
		Assert.Equal(2, log.Count(l => l == "Flurry: pause game"));
	}

	[Fact]
	public void Job06_Continue()
	{
		ToChar();
		var control = ToPlay();
		// No page is played, so the first flip is a miss.
		var dlg = WaitContinue(control);
		Assert.Contains("x1000", Texts());
		// With 0 coins, the coin button opens the shop instead of buying the continue.
		Click("CoinBtn");
		var shop = dlg.transform.parent.GetComponentInChildren<ShopManager>();
		Assert.Equal(6, Enumerable.Range(1, 6).Count(i => shop.trContents.Find("coin" + i) != null));
		ClickOn(shop.transform.Find("ExitBtn"));
		Assert.False(shop.gameObject.activeSelf);
		GameData.Instance.CoinCount += 1500;
		Click("CoinBtn");
		// 1500 coins minus the continue leaves 500, so a continue costs 1000.
		Assert.Equal(500, Coins);
		Assert.False(dlg.gameObject.activeSelf);
		Assert.True(control.IsPlaying());
		// After the continue the run goes on with the barrier shown.
		Assert.True(control.playerControl.barrierFx.activeSelf);
	}

	[Fact]
	public void Job07_Results()
	{
		// An earlier Normal best does not touch Easy, so the Easy run's score is also its best.
		GameData.Instance.OnGameOver(new GameResult { gameMode = GameMode.NormalMode, Score = 600 });
		GameData.Instance.SetHasCharacter(8, true);
		// Character 8 is expected to give the 5% coin bonus shown on the results.
		GameData.Instance.CurrentCharacter = 8;
		ToChar();
		Click("AdsBtn");
		var control = ToPlay();
		PlayPage();
		Click(WaitContinue(control).continueBtn.name);
		var over = Find<GameOverScene>();
		FramesUntil(() => over.IsActiveScene, 30);
		Frames(3);
		var r = GameData.Instance.lastGameResult;
		Assert.Equal(r.Result.Score.ToString("N0"), over.scoreLink.text);
		Assert.Equal(r.Result.Score.ToString("N0"), over.bestScoreLink.text);
		Assert.Equal(r.Result.CoinCount.ToString("N0"), over.coinCountLink.text);
		// The start ads double the run's coins, so the count is even. From an empty balance it
		// also equals the balance.
		Assert.True(r.Result.CoinCount > 0 && r.Result.CoinCount % 2 == 0 && r.Result.CoinCount == Coins);
		Assert.Equal("5%", over.coinBonusText.text);
		Assert.False(over.scoreBonusText.enabled);
		Assert.True(over.coinx2ByAds.enabled);
		Assert.True(over.achievementsBtn.newCount.gameObject.activeSelf);
		Assert.Equal(GameData.Achievements.GetNumRewards().ToString(), over.achievementsBtn.newCountText.text);
		int coins = Coins;
		GameData.Instance.OnGameOver(new GameResult { gameMode = GameMode.EasyMode, Score = 12345 });
		// A faked Easy game of 12345, above the real best, is expected to show the record text and
		// credit 1000 coins. The ads button then adds 1000 more.
		Find<PlayScene>().OnGameOver();
		Frames(1);
		Assert.Contains("New record: 12345 points!", Texts());
		Assert.Contains(1000.ToString("N0"), Texts());
		Assert.Equal(coins + 1000, Coins);
		Click("AdsBtn");
		Assert.Equal(coins + 2000, Coins);
		// Restart resumes play through the same control.
		Click("RestartBtn");
		Assert.True(control.IsPlaying());
	}

	[Fact]
	public void Job08_Gacha()
	{
		// 6000 coins pay for two spins at 3000 each.
		GameData.Instance.CoinCount = 6000;
		ToChar();
		Click("GachaBtn");
		Frames(1.5f);
		var scene = Find<GachaScene>();
		Click("SpinBtn");
		Assert.Equal(3000, Coins);
		FramesUntil(() => scene.charInfoPopup.gameObject.activeSelf);
		int got = GameData.Instance.CurrentCharacter;
		// New characters are expected to come from indexes 4 to 29.
		Assert.InRange(got, 4, 29);
		Assert.True(GameData.Instance.HasCharacter(got));
		Assert.Equal(GameResources.Instance.GetCharacterInfo(got).name, scene.charInfoPopup.charNameText.text);
		// With every character owned, the next spin can only draw a duplicate.
		for (int i = 4; i < 30; i++) GameData.Instance.SetHasCharacter(i, true);
		Click("SpinBtn");
		FramesUntil(() => Coins > 0);
		// A duplicate is refunded as 100, 200 or 500 coins onto an empty balance.
		Assert.Contains(Coins, new[] { 100, 200, 500 });
		Frames(0.5f);
		Assert.Contains("You already have this character.\nYou get " + Coins + " coins instead.", Texts());
		Assert.Equal(got, GameData.Instance.CurrentCharacter);
		// The third spin has no coins left and shows the notice instead.
		Click("SpinBtn");
		Assert.True(scene.noticePopup.activeSelf);
		Key();
		Assert.False(scene.noticePopup.activeSelf);
		// The first key closes the notice, and the second one leaves the scene.
		Key();
		Frames(1.5f);
		Assert.Equal("Char", Scene);
	}

	[Fact]
	public void Job09_Achievements()
	{
		// One Easy game with score 10000, 100 pages and 200 coins completes several Easy
		// achievements.
		GameData.Instance.OnGameOver(new GameResult { gameMode = GameMode.EasyMode, Score = 10000, NumPages = 100, CoinCount = 200 });
		Load("Main");
		Key();
		Click("AchievementsBtn");
		Frames(1.5f);
		var scene = Find<AchievementsScene>();
		Assert.Equal("7", Obj("EasyTab").GetComponent<AchievementTabItemView>().newCountText.text);
		// Claiming item 9 gives character index 1 and makes it current. Claiming item 0 gives 100
		// coins.
		Click("AchievementItem9");
		Assert.True(GameData.Instance.HasCharacter(1));
		Assert.Equal(1, GameData.Instance.CurrentCharacter);
		Click("AchievementItem0");
		Assert.Equal(100, Coins);
		Assert.Equal("7 / 44", scene.completedText.text);
		// Two claims drop the Easy tab's new count from 7 to 5.
		Assert.Equal("5", Obj("EasyTab").GetComponent<AchievementTabItemView>().newCountText.text);
		Click("NormalTab");
		// The Normal tab has nothing completed, so its count badge is hidden while Easy's still
		// shows.
		Assert.Equal("0 / 44", scene.completedText.text);
		Assert.False(Obj("NormalTab").GetComponent<AchievementTabItemView>().newCount.gameObject.activeSelf);
		Assert.True(Obj("EasyTab").GetComponent<AchievementTabItemView>().newCount.gameObject.activeSelf);
		Key();
		Frames(1.5f);
		Assert.Equal("Main", Scene);
	}

	[Fact]
	public void Job10_Settings()
	{
		Load("Main");
		Key();
		Click("SettingsBtn");
		Frames(1.5f);
		Assert.Equal("Settings", Scene);
		Assert.True(Obj("SoundToggle").GetComponent<Toggle>().isOn);
		Click("SoundToggle");
		Assert.False(GameData.Instance.AudioEnabled);
		// The setting is saved as int 0, and both audio sources are disabled.
		Assert.Equal(0, PlayerPrefs.GetInt("AudioEnabled"));
		Assert.False(AudioFx.Instance.GetComponent<AudioSource>().enabled);
		Assert.False(AudioFx.Instance.bgmControl.GetComponent<AudioSource>().enabled);
		Click("LoginBtn");
		Assert.True(GameCenter.Instance.IsConnected);
		Click("LogoutBtn");
		Assert.False(GameCenter.Instance.IsConnected);
		Click("BackBtn");
		Frames(1.5f);
		Assert.Equal("Main", Scene);
	}

	[Fact]
	public void Job11_Shop()
	{
		Load("Main");
		Key();
		Click("ShopBtn");
		var rows = Enumerable.Range(1, 6).Select(i => Find<MainScene>().shopMgr.trContents.Find("coin" + i).GetComponent<ShopItem>()).ToList();
		Assert.Equal(new[] { "x1000", "x2500", "x6500", "x14000", "x22500", "x50000" }, rows.Select(r => r.txtAmount.text));
		Assert.Equal(new[] { "$0.99", "$1.99", "$4.99", "$9.99", "$14.99", "$29.99" }, rows.Select(r => r.txtCost.text));
		// Without payment the loading popup closes within 0.5 s and no coins are given.
		ClickOn(rows[0].buyBtn);
		var loading = Find<MainScene>().popupCanvas.transform.Find("LoadingPopup");
		Assert.NotNull(loading);
		Frames(0.5f);
		Assert.False(loading.gameObject.activeSelf);
		Assert.Equal(0, Coins);
		UnityEngine.Purchasing.StandardPurchasingModule.PayForTesting = true;
		ClickOn(rows[1].buyBtn);
		// Once payment is on, row 2 gives 2500 coins.
		Assert.Equal(2500, Coins);
	}

	[Fact]
	public void Job12_GiftBox()
	{
		PlayToResults();
		// Characters opened from the results go home to the results again.
		Click("CharBtn");
		Frames(1.5f);
		Assert.Equal("Char", Scene);
		Click("HomeBtn");
		Frames(1.5f);
		Assert.True(Find<GameOverScene>().IsActiveScene);
		Click("HomeBtn");
		Frames(1.5f);
		Assert.Equal("Main", Scene);
		var gift = Find<AdsButtonForCoins>();
		Assert.True(gift.Button.interactable);
		// 0:00 means the gift is ready.
		Assert.Equal("0:00", gift.text.text);
		int coins = Coins;
		Click("GiftBtn");
		// After the click a 5-second countdown starts. 0:04 is allowed because a frame may already
		// have passed.
		Assert.Contains(gift.text.text, new[] { "0:05", "0:04" });
		Assert.False(gift.Button.interactable);
		int won = Coins - coins;
		// The gift pays from 300 to 1999 coins.
		Assert.InRange(won, 300, 1999);
		Frames(0.5f);
		Assert.Contains("You got " + won + " coins!", Texts());
		// Characters opened from Main after the results go home to Main again.
		Click("EasyBtn");
		Frames(3);
		Click("HomeBtn");
		Frames(1.5f);
		Assert.Equal("Main", Scene);
	}

	[Fact]
	public void Job13_GameCenter()
	{
		Load("Main");
		Key();
		Click("GameCenterBtn");
		Assert.True(GameCenter.Instance.IsConnected);
		// Indexes 0 to 5 make six owned characters, which completes the beginner achievement for
		// owning characters at 100.
		for (int i = 1; i < 6; i++) GameData.Instance.SetHasCharacter(i, true);
		string achievement = GameCenterIds.Name(GameCenterId.achievement_character_you_own__beginner);
		Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Progress[achievement]);
		// The completed achievement is reported exactly once.
		Assert.Single(log, l => l.StartsWith("ReportProgress " + achievement));
		var over = PlayToResults();
		string board = GameCenterIds.Name(GameCenterId.leaderboard_best_score_easy);
		// The Easy board holds the score of the last run.
		Assert.Equal(GameData.Instance.lastGameResult.Result.Score, GooglePlayGames.PlayGamesPlatform.Scores[board]);
		Click("LeaderboardBtn");
		Assert.Contains("Leaderboards: " + board, log);
		// Each mode has its own board.
		GameCenter.Instance.OnGameOver(new GameResult { gameMode = GameMode.HardMode, Score = 4000 });
		Assert.Equal(4000, GooglePlayGames.PlayGamesPlatform.Scores[GameCenterIds.Name(GameCenterId.leaderboard_best_score_hard)]);
		// Completed achievements are not reported again after a quit and a new start, which logs in by itself.
		GooglePlayGames.PlayGamesPlatform.Progress.Clear();
		Restart();
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		Load("Main");
		Frames(0.5f);
		// The login flag saved by the earlier login makes Main log in by itself.
		Assert.True(GameCenter.Instance.IsConnected);
		GameData.Instance.SetHasCharacter(6, true);
		Assert.DoesNotContain(achievement, GooglePlayGames.PlayGamesPlatform.Progress.Keys);
		Click("GameCenterBtn");
		Frames(0.5f);
		Click("AchievementsBtn");
		Assert.Contains(log, l => l.StartsWith("Achievements: ") && l.EndsWith(" reported"));
		Click("LogoutBtn");
		Assert.False(GameCenter.Instance.IsConnected);
		// Logging out also clears the auto-login flag, and a score made while logged out does not
		// reach the board.
		Assert.False(GameData.Instance.AutoLoginFlag);
		GameCenter.Instance.OnGameOver(new GameResult { gameMode = GameMode.EasyMode, Score = 99999 });
		Assert.NotEqual(99999, GooglePlayGames.PlayGamesPlatform.Scores[board]);
	}

	[Fact]
	public void Job14_HelpLinksShare()
	{
		var urls = new List<string>();
		// Opened links are collected in the order of the clicks.
		EngineHost.onOpenURL = urls.Add;
		Load("Main");
		Key();
		Click("HelpBtn");
		Frames(0.5f);
		Assert.Contains(guide, Texts());
		Key();
		Assert.DoesNotContain(guide, Texts());
		Click("HomePageBtn");
		Click("PrivacyPolicyBtn");
		Assert.Equal(new[] { "http://www.gamestudio.example/", "http://policy.example/privacy" }, urls);
		ToChar();
		WaitContinue(ToPlay());
		Key();
		Frames(1);
		Click("ShareBtn");
		Frames(1);
		int best = GameData.Instance.lastGameResult.BestScore;
		Assert.Contains("Your best score is " + best + " points! Share your score?", Texts());
		var popup = Find<ShareScorePopup>();
		ClickOn(popup.shareBtn);
		// The share goes through the Android bridge, which logs the call with the best score in
		// its text.
		Assert.Contains(log, l => l.StartsWith("Android: com.ixretix.social.SocialShareHelper.shareUrl(My best score is " + best + " points!"));
		Frames(1.5f);
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void Job15_ProgressKept()
	{
		Load("Main");
		var bonus = Find<MainScene>().dailyBonus;
		// The daily bonus is claimed first, so it must stay closed after the restart.
		Click("StartBtn");
		FramesUntil(() => !bonus.gameObject.activeSelf);
		Click("SettingsBtn");
		Frames(1.5f);
		Click("SoundToggle");
		Click("BackBtn");
		Frames(1.5f);
		GameData.Instance.SetHasCharacter(5, true);
		GameData.Instance.CurrentCharacter = 5;
		Click("EasyBtn");
		Frames(3);
		var control = ToPlay();
		PlayPage();
		Click(WaitContinue(control).exitBtn.name);
		// Coins above 100 include both the bonus and the run's coins.
		int coins = Coins, best = GameData.Instance.BestScore(GameMode.EasyMode);
		Assert.True(best > 0 && coins > 100);
		Restart();
		Load("Main");
		Frames(0.5f);
		Assert.Equal(coins, Coins);
		Assert.True(GameData.Instance.HasCharacter(5));
		Assert.Equal(5, GameData.Instance.CurrentCharacter);
		Assert.Equal(best, GameData.Instance.BestScore(GameMode.EasyMode));
		// Exactly one Easy game was played.
		Assert.Equal(1, GameData.Instance.PlayCountOf(GameMode.EasyMode));
		// The first Easy achievement counts the total score, which after one game equals the best.
		Assert.Equal(best, GameData.Achievements.GetByIndex(GameMode.EasyMode, 0).GetValue());
		Assert.False(GameData.Instance.AudioEnabled);
		Assert.False(AudioFx.Instance.GetComponent<AudioSource>().enabled);
		Assert.False(Find<MainScene>().dailyBonus.gameObject.activeSelf);
	}

	[Fact]
	public void Job16_TextsAndConfig()
	{
		Load("Main");
		Key();
		Assert.Equal(SystemLanguage.English, Translations.Instance.CurrentLanguage);
		Assert.Equal("Easy", Obj("EasyBtn").GetComponentInChildren<Text>().text);
		Click("AchievementsBtn");
		Frames(1.5f);
		// The config is read from the build output so the expected goal and reward follow the data
		// file.
		string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "data", "gameconfig.json"));
		var easy = JsonDocument.Parse(json).RootElement.GetProperty("achievementInfosEasy");
		var row = Obj("AchievementItem0").GetComponent<AchievementItemView>();
		Assert.Equal("Total Score", row.titleText.text);
		// On a fresh profile the progress is 0 over the first goal.
		Assert.Equal("0/" + easy.GetProperty("AccScoreGoals")[0].GetInt32().ToString("N0"), row.detailText.text);
		Assert.Equal(easy.GetProperty("AccScoreRewards")[0].GetInt32().ToString("N0"), row.rewardText.text);
	}

	[Fact]
	public void Job17_CommonUi()
	{
		Load("CommonUi");
		var popups = Find<CommonUiScene>().popupCanvas.transform;
		Click("ShowLoadingBtn");
		Assert.True(popups.Find("LoadingPopup").gameObject.activeSelf);
		Click("HideLoadingBtn");
		Frames(0.5f);
		Assert.False(popups.Find("LoadingPopup").gameObject.activeSelf);
		Click("LogsBtn");
		Frames(0.5f);
		var logView = popups.Find("LogViewPopup").GetComponent<LogViewPopup>();
		// The log view shows the line logged by the logs button itself.
		Assert.Contains("OnLogsBtn", logView.logText.text);
		Click("CloseBtn");
		Frames(0.5f);
		Assert.False(logView.gameObject.activeSelf);
	}
}
