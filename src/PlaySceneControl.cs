/*
 * Runs one play session. It registers itself as listener for the playground, page manager, UI and
 * input. It forwards frames, input, eaten items and page flips to an IGameLogic, and keeps the
 * score and coin totals. OnActiveScene starts a game by resetting the result, counters, items and
 * pages before starting the logic; leaving the scene ends play. The logic calls back through
 * GameLogicContext on failure, which offers a continue dialog, and on game over, which applies
 * bonuses, records the result and pauses the pages.
 */
using UnityEngine;
using Analytics;

public enum GameResultType {
	Normal,
	GameOver
}

public class PlaySceneControl : GameSceneControl, GameLogicContext, PlayGroundListener, PageManagerListener, PlaySceneUIListener {
	public PageManager pageManager;
	public PlayGround playGround;
	public PlayLogic startLogic;
	public GameModeLogic modeLogic;
	public PlaySceneUI playUI;
	public PlayerControl playerControl;
	public TearedHole holeLink;
	public InputControl inputControl;
	public RectTransform uiFxRoot;
	public ComboPlayFx comboPlayFx;
	public ContinueGameDlg continueDlg;

	private IGameLogic gameLogic;
	private GameResult gameResult;

	private SecureInt scoreCount = SecureIntMgr.Instance.CreateSecureInt (0);
	private SecureInt coinCount = SecureIntMgr.Instance.CreateSecureInt (0);



	public int ScoreCount {
		get { return scoreCount.Value; }
		set {
			if (scoreCount.Value != value) {
				scoreCount.Value = value;
				playUI.UpdateScore ();
			}
		}
	}

	public int CoinCount {
		get { return coinCount.Value; }
	}

	/// <summary>
	/// Non-positive counts are ignored. Each added coin goes both to this game's count and to the
	/// saved total in GameData.
	/// </summary>
	public void AddCoin (int count) {
		if (count > 0) {
			coinCount.Value += count;
			playUI.UpdateCoin ();
			GameData.Instance.CoinCount += count;
		}
	}

	CharacterInfo CurrentCharacterInfo {
		get { return GameResources.Instance.GetCharacterInfo (GameData.Instance.CurrentCharacter); }
	}

	void Awake() {
		playGround.listener = this;
		pageManager.listener = this;
		playUI.listener = this;
		inputControl.onInput = OnInput;
		gameLogic = new GameLogic (this, startLogic, modeLogic);
	}

	// Use this for initialization
	void Start () {
		GameMode mode = GameData.Instance.currentGameSetup.gameMode;

		Debug.Log ("Play: " + mode);
		gameLogic.SetGameMode (mode);
		comboPlayFx.Reset ();

		// Pages start paused. OnGameOver and OnFailed pause them again, while OnSelectContinue and
		// SetPaused release them.
		PageManager.Instance.Paused = true;
	}

	public override void OnActiveScene () {
		if (IsActiveScene) {
			AnalyticsUtil.OnStartScene ("Play " + GameData.Instance.currentGameSetup.gameMode);
			OnStartGame ();
		} else {
			EndPlay ();
		}
	}

	void OnStartGame() {
		Debug.Log ("StartGame!");

		// The guide popup appears only while the saved play count is zero, that is, before any
		// game over has been counted by AddPlayCount.
		if (GameData.Instance.PlayCount == 0) {
			PopupMessage.ShowDialog (playScene.popupCanvas, "GuidePopup", GameResources.Instance.guidePopup);
		}

		ShowTearHole (false);
		gameResult = new GameResult ();
		gameResult.gameMode = GameData.Instance.currentGameSetup.gameMode;
		gameResult.CharacterIndex = GameData.Instance.CurrentCharacter;
		ScoreCount = 0;
		coinCount.Value = 0;

		playerControl.View.ObjectScale = Vector3.one * GetObjectScale ();
		PlayGround.Instance.DestroyItems ();
		// Pages are cleared before CreateNextPage so the new page is numbered 1, which makes
		// OnCreatePage place the player at cell (2, 2).
		PageManager.Instance.ClearPages ();
		PageManager.Instance.CreateNextPage ();
		comboPlayFx.Reset ();

		playerControl.OnStartGame ();

		gameLogic.StartGame (CurrentCharacterInfo);
		playGround.OnStartGame ();

		UpdatePlayerView ();
	}

	void EndPlay() {
		gameLogic.EndPlay ();
	}

	#region GameLogicContext
	void GameLogicContext.OnGameOver() {
		ShowTearHole (true);
		var charInfo = CurrentCharacterInfo;

		// The character bonus applies only when its bonus item type is GameOver. The score bonus
		// is computed from the score before it is added.
		if (charInfo.bonusPerItem.itemType == ItemType.GameOver) {
			gameResult.ScoreBonusPercent = charInfo.bonusPerItem.scorePercent;
			gameResult.CoinBonusPercent = charInfo.bonusPerItem.coinPercent;
			ScoreCount += charInfo.bonusPerItem.BonusScoreForGameOver (ScoreCount);
			AddCoin (charInfo.bonusPerItem.BonusCoinForGameOver (CoinCount));
		}

		// The start-ads doubling flag is used up once. When it is set, the current coins are added
		// again after any game-over bonus, so 30 coins become 60.
		gameResult.coinx2ByAds = GameData.Instance.currentGameSetup.x2ByStartAds;
		GameData.Instance.currentGameSetup.x2ByStartAds = false;
		if (gameResult.coinx2ByAds) {
			AddCoin (CoinCount);
		}

		gameResult.Score = ScoreCount;
		gameResult.CoinCount = CoinCount;
		GameData.Instance.OnGameOver (gameResult);
		GameCenter.Instance.OnGameOver (gameResult);

		GameData.Instance.AddPlayCount (GameData.Instance.currentGameSetup.gameMode);

		pageManager.OnGameOver ();
		pageManager.RandomPageColors ();
		pageManager.Paused = true;

		AdsButtonForCoins.SetCanShowAds (true);

		int numPages = gameResult.NumPages;
		string modeName = GameData.Instance.currentGameSetup.gameMode.ToString ();
		Analytics.MonoSingleton<Flurry>.Instance.LogEvent ("the number of page passed (" + modeName +") : " + numPages);

        playScene.OnGameOver ();
    }
	#endregion

	void Update() {
		if (IsActiveScene && !IsPaused ()) {
			gameLogic.Update (Time.deltaTime);
		}
	}

	public bool IsPaused() {
		return gameLogic.IsPaused ();
	}

	public void SetPaused(bool v) {
		gameLogic.SetPaused (v);
		// The page pause follows only if the logic took on the requested state. If IsPaused did
		// not change, the page manager is left alone.
		if (v == IsPaused ()) {
			pageManager.Paused = IsPaused ();
		}
	}

	void OnInput(Vector3 pos, int state) {
		if (IsActiveScene) {
			gameLogic.OnInput (pos, state);
		}
	}

	public void UpdatePlayerView() {
		playerControl.UpdateCharacterTexture ();
	}

	void ShowTearHole(bool v) {
		if (v) {
			holeLink.ShowAt(PlayerPosition);
		} else {
			holeLink.Hide ();
		}
	}

	/// <summary>
	/// Escape first closes an open continue dialog, then resumes if paused, then pauses if playing.
	/// A false return means nothing handled it.
	/// </summary>
	public override bool OnEscapeKey() {
        GameObject canvasPopup = GameObject.Find("CanvasPopup");

        if (canvasPopup.GetComponentInChildren<ContinueGameDlg> () != null) {
            canvasPopup.GetComponentInChildren<ContinueGameDlg>().OnExitBtn();
            return true;
		}

		if (IsPaused ()) {
			OnResumeBtn ();
			return true;
		}

		if (IsPlaying ()) {
			OnPauseBtn ();
			return true;
		}

		return false;
	}

	public void CreateTextFx(Vector3 pos, string txt, Color color) {
		TextFx.CreateFx (uiFxRoot, pos, txt, color);
	}

	#region player control
	public Vector3 PlayerPosition {
		get { return playerControl.Position; }
	}

	public void MovePlayerTo(Vector3 pos, bool instantMove) {
		if (instantMove) {
			playerControl.MoveToInstant (pos);
		} else {
			playerControl.Position = pos;
		}
	}
	#endregion

	#region GetsetHandler
	public void OnEatItem(ItemControl ic) {
		gameResult.AddItemCount (ic.itemType);
		gameLogic.OnEatItem (ic);
		AudioFx.Instance.OnEatItem (ic);
		UpdatePlayerView ();

		// Counts the uneaten items on the playground that are worth coins, for the combo effect.
		int remainCount = PlayGround.Instance.CountItems (item=> !item.IsEaten && item.CoinCount > 0);
		comboPlayFx.OnEatItem (ic, remainCount);
	}
	#endregion

	public float GetObjectScale() {
		return gameLogic.GetObjectScale ();
	}

	public PageSetup GetPageSetup(int pageNum) {
		return gameLogic.GetPageSetup (pageNum);
	}

	#region PageManager
	public void OnCreatePage(PageControl pc) {
		if (pc.PageNum == 1) {
			PlayGround.Instance.MovePlayerTo (PlayGround.CellPosAt (2, 2), true);
		}
	}

	public void OnHalfFlipped(PageControl pc) {
		gameLogic.OnHalfFlipped (pc);
	}

	public bool OnPageFlipped(PageControl pc) {
		// remainCount is taken before the logic handles the flip, so it counts items as they stood
		// before that handling.
		int remainCount = PlayGround.Instance.CountItems (item=> !item.IsEaten && item.CoinCount > 0);

		// Only flips the logic accepts count toward NumPages and the combo effect. The same answer
		// goes back to PageManager as hitBottom.
		if (gameLogic.OnPageFlipped (pc)) {
			gameResult.NumPages += 1;
			comboPlayFx.OnPageFlipped (remainCount);
			return true;
		}

		return false;
	}

	public bool IsPlaying() {
		return IsActiveScene && gameLogic.IsPlaying ();
	}

	public int PageCount {
		get {
			return gameResult.NumPages;
		}
	}
	#endregion

	#region PlayUI Actions
	public void OnPauseBtn() {
		if (IsActiveScene && !IsPaused()) {
			SetPaused(true);
		}
	}

	public void OnResumeBtn() {
		if (IsActiveScene && IsPaused()) {
			SetPaused(false);
		}
	}

	public void ShowMagnet(bool v) {
		playerControl.ShowMagnet (v);
	}
	public void ShowShield(bool v) {
		playerControl.ShowShield (v);
	}
	public void AddScore(int v) {
		ScoreCount += v;
	}
	public void UpdateView() {
	}

	void GameLogicContext.OnFailed() {
		pageManager.Paused = true;
		ShowTearHole (true);

		continueDlg.onSelectContinue = OnSelectContinue;
		continueDlg.Show ();
	}

	/// <summary>
	/// Declining passes false to the logic and leaves the pages paused and the hole shown.
	/// </summary>
	void OnSelectContinue(bool v) {
		gameLogic.selectContinueGame (v);

		if(v) {
			ShowTearHole(false);
			pageManager.Paused = false;
			playUI.OnResumeBtn ();

			AnalyticsUtil.Event ("Ads", "Continue Game", "Continue Game", 0L);
		}
	}
	#endregion
}
