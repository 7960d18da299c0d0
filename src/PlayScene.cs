/*
 * Hosts gameplay and the result screen in one Unity scene and switches between them with SetScene,
 * which deactivates the old GameSceneControl before activating the new one. Load and
 * LoadResultView set a static flag that StartScene reads to choose the first screen; coming back
 * from gacha or achievements also opens the result screen. A finished game goes to the result
 * screen, through a new-record popup first when the score qualifies.
 */
using UnityEngine;
using Analytics;

public class PlayScene : SceneScript {
	public static readonly string sceneName = "Play";
	public static bool startGameResultView = false;

	public PlaySceneControl playScene;
	public GameOverScene gameOverScene;

	GameSceneControl currentScene;
	public Renderer backgroundMesh;
	public Material[] backgroundMaterials;

	// methods
	public static void Load(SceneScript prevScene) {
		startGameResultView = false;
		LoadingScene.LoadLevel (prevScene.popupCanvas, sceneName);
	}

	public static void LoadResultView(SceneScript prevScene) {
		startGameResultView = true;
		LoadingScene.LoadLevel (prevScene.popupCanvas, sceneName);
	}

	void SetScene(GameSceneControl s) {
		var prev = currentScene;
		currentScene = s;
		// Reassigning the current screen does nothing, so OnActiveScene does not run twice.
		if (prev != currentScene) {
			if (prev != null) {
				prev.IsActiveScene = false;
			}
			if (currentScene != null) {
				currentScene.IsActiveScene = true;
			}
		}
	}

	#region MonoBehaviour
	protected override void Awake ()
	{
		base.Awake ();
		bgmId = 1;
		bgmVolume = 0.3f;

		// Both sub-screens need this back-reference before their buttons load other scenes.
		playScene.playScene = this;
		gameOverScene.playScene = this;

		FadeInOutScreen.StartFadeIn(popupCanvas,0.2f);
	}

	protected override void Start() {
		base.Start ();
		UpdateBackgroundMat ();
		Debug.Log ("PrevScene: " + LoadingScene.prevSceneName);
		// The short delay lets the sub-screens' Start run first; GameOverScene.Start captures the
		// camera values that its activation uses.
		Invoke ("StartScene", 0.01f);
	}

	void UpdateBackgroundMat() {
		int modeIndex = (int)GameData.Instance.currentGameSetup.gameMode;
		// A mode with no matching material leaves the mesh's current material in place.
		if (modeIndex >= 0 && modeIndex < backgroundMaterials.Length) {
			backgroundMesh.sharedMaterial = backgroundMaterials [modeIndex];
		}
	}

	protected override void OnEscapeKey() {
		GameObject continueObj = GameObject.Find ("ContinueGameDlg");
		ContinueGameDlg continueDlg = continueObj != null ? continueObj.GetComponent<ContinueGameDlg>() : null;

		// Find sees only active objects, so this path runs only while the continue dialog is
		// visible, and closes it as a refusal.
		if (continueDlg) {
			continueDlg.OnExitBtn();
			return;
		}

		GameObject canvasPopup = GameObject.Find ("CanvasPopup");
		PopupUI popup = canvasPopup.GetComponentInChildren<PopupUI> ();
		if (popup) {
			popup.gameObject.SetActive (false);

			// close popup

		} 
		// return to title
		else if (currentScene && currentScene.OnEscapeKey()){
		} 
		else  {
			MainScene.Load(this);
		}

	}

	/// <summary>
	/// Starts the scene.
	/// 결과화면으로 바로 가는 조건
	/// </summary>
	void StartScene() {
		bool isStartResult = startGameResultView 
								|| LoadingScene.prevSceneName == GachaScene.sceneName 
								||  LoadingScene.prevSceneName == AchievementsScene.sceneName;

		if (isStartResult) {
			gameOverScene.showInstant = true;
			SetScene (gameOverScene);
		} else {
			SetScene (playScene); 
		}
	}

	/// <summary>
	/// Raises the game over event.
	/// </summary>
	public void OnGameOver() {
		LastGameResult gameResult = GameData.Instance.lastGameResult;
		// Both conditions are needed: 12,000 over a previous best of 11,000 is a record, while
		// 9,000 over 5,000 is not, because it stays under 10,000.
		bool isNewRecord = gameResult.Result.Score > gameResult.PrevBestScore && gameResult.Result.Score > 10000;
		if (isNewRecord) {
			// new record
			OnNewRecord(gameResult.Result.Score);
		} else {
			SwitchToGameOverScene ();
		}
	}

	void SwitchToGameOverScene() {
		SetScene (gameOverScene);
	}
	#endregion



	#region Buttons
	public void OnStartGameBtn() {
		Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent ("restart game");
		SetScene (playScene);
	}

	public void OnAchievementsBtn() {
		AchievementsScene.Load (this, sceneName);
	}

	public void OnCharBtn() {
		CharScene.Load (this, sceneName);
	}

	#endregion

	#region Events

	void OnNewRecord(int score) {
		int rewardCoins = 1000;

		// Coins are credited and saved before the popup shows.
		GameData.Instance.CoinCount += rewardCoins; 
		GameData.Instance.Save ();

		NewRecordPopup.ShowNewRecord (
			popupCanvas,
			score,
			rewardCoins.ToString("N0"),
			() => {
				// earn ok
				GameData.Instance.CoinCount += rewardCoins;
				GameData.Instance.Save ();
			},
			() => {
				// result popup closed
				Invoke("SwitchToGameOverScene", 0.5f);
			});
	}
	#endregion

	#region IapInterface
	public override void OnIapInitialized ()
	{
		base.OnIapInitialized ();
	}

	public override void OnBeginPurchase (string productId)
	{
		base.OnBeginPurchase (productId);

		LoadingPopup.Show ("LoadingPopup");
	}

	public override void OnProcessPurchaseOk (string productId)
	{
		base.OnProcessPurchaseOk (productId);
		LoadingPopup.HideDialog (popupCanvas, "LoadingPopup");
	}

	public override void OnPurchaseFailed (string productId)
	{
		base.OnPurchaseFailed (productId);
		LoadingPopup.HideDialog (popupCanvas, "LoadingPopup");
	}
	#endregion
}
