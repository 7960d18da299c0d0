/*
 * Runs the character selection screen: drags on the main canvas scroll the character strip, and
 * each new center character updates the name, the abilities, the owned count and the play and buy
 * buttons. Its rewarded-ad button sets a flag in the current game setup when an ad succeeds, and
 * that flag also blocks further ads. Purchase callbacks show or hide a loading popup and refresh
 * the screen. The home button returns to the result view only when the screen was opened from the
 * play scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Analytics;

public class CharScene : SceneScript, AdsButtonContext {
	public static readonly string sceneName = "Char";

	public CharListScroll charListScroll;
	public Text charNameText;
	public Text charDescText;
	public Text charNumText;
	public Button playBtn;
	public AdsButton adsBtn;
	public BuyButton buyBtn;
	public ButtonControl gachaBtn;
	public Button restorePurchasesBtn;

	/// <summary>
	/// Static so it survives the scene load. Only Load(prevScene, backScene) sets a back scene;
	/// the other loads clear it.
	/// </summary>
	static string backSceneName = null;

	public static void Load(SceneScript prevScene) {
		Load(prevScene, string.Empty);
	}

	public static void Load(SceneScript prevScene, string backScene) {
		backSceneName = backScene;
		LoadingScene.LoadLevel(prevScene.popupCanvas, sceneName, false);
	}

	public static void Load(SceneScript prevScene, bool showManga ) {
		backSceneName = string.Empty;
		LoadingScene.LoadLevel(prevScene.popupCanvas, sceneName, showManga );
	}

	protected override void Awake() {
		base.Awake();
		bgmId = 0;
		FadeInOutScreen.StartFadeIn(popupCanvas, 0.3f);
		restorePurchasesBtn.gameObject.SetActive(false);
	}

	protected override void Start() {
		base.Start();

		AnalyticsUtil.OnStartScene("Characters");

		UIUtil.AddDelegate(mainCanvas.GetComponent<EventTrigger>(), EventTriggerType.Drag, OnDrag);
		// The center is set before subscribing, so the initial selection raises no change event;
		// UpdateCharacterInfo is called directly instead.
		charListScroll.CenterPlayer = GameData.Instance.CurrentCharacter;
		charListScroll.onCenterPlayerChanged += OnCenterPlayerChanged;
		UpdateCharacterInfo();

		adsBtn.context = this;

		// Cleared on each entry to the scene, so the ad context allows one successful ad per
		// visit.
		GameData.Instance.currentGameSetup.x2ByStartAds = false;

		IapManager.Instance.CheckInit();
		gachaBtn.OnClick(OnGachaBtn);

	}

	protected override void Update() {
		base.Update();

		// Set every frame from the SDK's availability; the setter recomputes the button only when
		// the value changes.
		adsBtn.Interactable = Heyzap.HZIncentivizedAd.IsAvailable();
	}

	protected override void OnEscapeKey() {
		OnHomeBtn();
	}

	void OnCenterPlayerChanged() {
		UpdateCharacterInfo();

		AudioFx.OnSelectCharacter();
	}

	void UpdateCharacterInfo() {
		int charId = charListScroll.CenterPlayer;

		bool has_char = GameData.Instance.HasCharacter(charId);
		if (has_char) {
			// Only an owned character becomes the current one; scrolling onto an unowned character
			// keeps the previous choice.
			GameData.Instance.CurrentCharacter = charId;
		}
			
		CharacterInfo charInfo = GameResources.Instance.GetCharacterInfo(charId);
		charNameText.text = charInfo.name;

		charDescText.text = charInfo.AbilitiesString;
		int numChars = GameData.Instance.GetNumCharactersOwn();
		int maxChars = GameResources.Instance.NumCharacters;
		charNumText.text = string.Format("{0}<size=40>/{1}</size>", numChars, maxChars);

		// Product numbers are 1-based: character id 0 looks up product 1.
		int productNum = charId + 1;
		IapProduct prod = IapManager.Instance.ProductFromId(IapManager.CharacterProductId(productNum));

		if (has_char) {
			playBtn.interactable = true;
			buyBtn.Setup(IapProduct.None);
		} else {
			playBtn.interactable = false;
			buyBtn.Setup(prod);
		}
	}

	public void OnStartGameBtn() {
		int charId = charListScroll.CenterPlayer;
		if (GameData.Instance.HasCharacter(charId)) {
			CharacterInfo charInfo = GameResources.Instance.GetCharacterInfo(charId);
			string charName = charInfo.name;
			Flurry.Instance.LogEvent("character being used : " + charName);

			GameData.Instance.CurrentCharacter = charId;
			PlayScene.Load(this);
		}
	}

	public void OnGachaBtn() {
		GachaScene.Load(this, sceneName);
	}

	public void OnHomeBtn() {
		// Returning to the play scene goes to its result view rather than starting a new game.
		if (backSceneName == PlayScene.sceneName) {
			PlayScene.LoadResultView(this);
		} else {
			MainScene.Load(this);
		}
	}

	void OnDrag(BaseEventData data) {
		var eventData = data as PointerEventData;
		// The drag delta is divided by the canvas pixel width, so a full-screen drag passes 1.0 to
		// the scroll.
		float deltaPos = eventData.delta.x / mainCanvas.pixelRect.width;
		charListScroll.OnDrag(deltaPos);
	}

	bool AdsButtonContext.CanShowAds() {
		return !GameData.Instance.currentGameSetup.x2ByStartAds;
	}

	void AdsButtonContext.OnShowAds() {
	}

	void AdsButtonContext.OnShowAdsResult(AdsHelper.Result result) {
		if (AdsHelper.IsSucceeded(result)) {
			GameData.Instance.currentGameSetup.x2ByStartAds = true;
		}
		AnalyticsUtil.Event("Ads", "CharScene", result.ToString(), 0);
	}

	public override void OnIapInitialized() {
		base.OnIapInitialized();

		restorePurchasesBtn.gameObject.SetActive(IapManager.Instance.CanRestorePurchases);
		UpdateCharacterInfo();
		charListScroll.UpdateView();
	}

	public override void OnBeginPurchase(string productId) {
		base.OnBeginPurchase(productId);
		LoadingPopup.Show("LoadingPopup", string.Empty, 10.0f);
	}

	public override void OnProcessPurchaseOk(string productId) {
		base.OnProcessPurchaseOk(productId);
		// Refreshes both the info panel and the strip, since a purchase can change ownership,
		// which in turn changes the buttons and the center character's color.
		UpdateCharacterInfo();
		charListScroll.UpdateView();
		LoadingPopup.HideDialog(popupCanvas, "LoadingPopup");
	}

	public override void OnPurchaseFailed(string productId) {
		base.OnPurchaseFailed(productId);
		LoadingPopup.HideDialog(popupCanvas, "LoadingPopup");
	}

	public void OnRestorePurchasesBtn() {
		IapManager.Instance.RestorePurchases();
	}

}
