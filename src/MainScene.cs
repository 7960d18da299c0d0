/*
 * Drives the title scene: it fades in, starts ads with a top banner, shows the selected character
 * jumping, offers the daily bonus and checks in-app purchase setup. Mode buttons record an
 * analytics event, store a GameSetup in GameData and move to character selection; other buttons
 * load scenes or open pages. The shop panel is filled from IapManager products when it opens.
 * Purchase callbacks show a loading popup until the purchase succeeds or fails.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Analytics;
using Heyzap;

public class MainScene : SceneScript {
	public static readonly string sceneName = "Main";

	public PlayerView playerView;
	public Text versionText;
	public DailyBonusPopup dailyBonus;
	public ShopManager shopMgr;


	// methods
	public static void Load(SceneScript prevScene) {
		LoadingScene.LoadLevel (prevScene.popupCanvas, sceneName);
	}

	void InitRenderingQuality() {
	}

	#region MonoBehaviour
	protected override void Awake ()
	{
		base.Awake ();

		FadeInOutScreen.StartFadeIn(popupCanvas,0.2f);
		bgmId = 0;


		AdsHelper.Initialize();

		// Show banner using default position (top)
		var options = new Heyzap.HZBannerShowOptions ();
		options.Position = "top";
		Heyzap.HZBannerAd.ShowWithOptions (options);
	}

	protected override void Start() {
		base.Start ();
		AnalyticsUtil.OnStartScene ("Main");
		versionText.text = CurrentBundleVersion.version;

		InitRenderingQuality ();
		playerView.LoadResource (GameData.Instance.CurrentCharacter);
		playerView.JumpLoop(0.75f);

		// The popup shows only when the stored reward day differs from today.
		dailyBonus.TryShow ();

		IapManager.Instance.CheckInit ();

	}

	protected override void Update() {
		// The base Update is not called here; Escape is the only input handled.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			OnEscapeKey ();
		}
	}

	#endregion

	#region Buttons
	public void OnStartGameEasyBtn() {
		Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent ("Play Easy");
		StartGame (GameMode.EasyMode);
	}

	public void OnStartGameNormalBtn() {
		Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent ("Play Normal");
		StartGame (GameMode.NormalMode);
	}

	public void OnStartGameHardBtn() {
		Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent ("Play Hard");
		StartGame (GameMode.HardMode);
	}


	public void StartGame(GameMode mode) {
		// The mode must be stored before loading, since PlayScene later picks its background
		// material from currentGameSetup.gameMode.
		GameData.Instance.currentGameSetup = new GameSetup (){ gameMode = mode };
		CharScene.Load (this, true);
	}

	public void OnAchievementsBtn() {
		AchievementsScene.Load (this, sceneName);
	}

	public void OnHomePageBtn() {
		Application.OpenURL ("http://www.gamestudio.example/");
	}

	public void OnHelpBtn(){
		AnalyticsUtil.Event ("Guide", "GuidePopup", "Guide in Main Scene");
		PopupMessage.ShowDialog (popupCanvas, "GuidePopup", GameResources.Instance.guidePopup);	
	}

	public void OnPrivacyPolicyBtn() {
		Application.OpenURL ("http://policy.example/privacy");
	}

	public void OnSettingsBtn() {
		SettingsScene.Load (this, sceneName);
	}

	public void OnFacebookBtn() {

		string link = "https://www.facebook.com/ExampleGamePage/";
		string picture = "https://cdn.example/share/picture.jpg";
	}
	#endregion

	#region Shop
	private void InitCoinInfo () {

		// Product ids are 1-based: loop index 0 gives id 1, which is passed to
		// IapManager.CoinProductId and ShopManager.Setup.
		for (int i = 0, count = GameResources.Instance.NumCoinKinds; i < count; i++) {
			int id = i + 1;
			string productId = IapManager.CoinProductId (id);
			IapProduct product = IapManager.Instance.ProductFromId (productId);

			shopMgr.Setup (id, product);
		}

	}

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

	public void OnShopBtn(bool isActive){
		if (isActive) {
			// Items are added only when the shop opens; closing it just hides the panel.
			InitCoinInfo ();
		}

		shopMgr.gameObject.SetActive (isActive);
	}
	#endregion

	protected virtual void OnEscapeKey() {
		
		// GameObject.Find returns only active objects, so shopPopup is non-null only while the
		// shop is visible.
		GameObject shopPopup = GameObject.Find ("ShopPopup");

		GameObject canvasPopup = GameObject.Find ("CanvasPopup");
		PopupUI openPopup = canvasPopup.GetComponentInChildren<PopupUI> ();

		// Escape closes the first active popup under CanvasPopup, then an open shop, and asks
		// whether to quit only when neither is open.
		if (openPopup) {
			openPopup.gameObject.SetActive (false);
		} 
		else if (shopPopup) {
			shopPopup.SetActive (false);
		} else {
			YesNoPopup.ToggleDialog (popupCanvas, "QuitDlg", (v) => {
				if (v) {
					OnQuitBtn();
				}
			});
		}
	}


	void OnQuitBtn(){
		Debug.Log ("OnQuitBtn");

		Application.Quit ();
	}


	/// <summary>
	/// Logs every PopupUI under the given object, for debugging.
	/// </summary>
	private void ShowChildren(GameObject go) {
		var popups = go.GetComponentsInChildren<PopupUI> ();
		foreach (var popup in popups) {
			Debug.Log ("object in (" + go + ") : " + popup);
		}
	}
}
