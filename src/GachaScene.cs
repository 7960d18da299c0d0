/*
 * Scene controller for the gacha screen. Load records where Back should return and goes through
 * the loading scene, and Awake wires the spin button and the wheel's stop event to this script. A
 * spin is allowed only when coins cover the price and no spin is running. Half a second after the
 * wheel stops, a duplicate result refunds coins by grade and a new one opens the character popup,
 * and then game data is saved.
 */
using UnityEngine;

public class GachaScene : SceneScript
{
    public static readonly string sceneName = "Gacha";
	
	/// <summary>
	/// Static so that it survives the scene change made by Load.
	/// </summary>
	static private string backsceneName;
	
	public static void Load( SceneScript prevScene, string backscene ){
		backsceneName = backscene;
        LoadingScene.LoadLevel(prevScene.popupCanvas, sceneName);
	}
	
    public GachaWheel wheel;
    public GachaButton gachaBtn;
    public CharInfoPopup charInfoPopup;
    public GameObject noticePopup;

    private bool spinning;

    private CharGachaControl gachaControl = new CharGachaControl();

    protected override void Awake()
    {
        base.Awake();
        bgmId = 2;

        FadeInOutScreen.StartFadeIn( popupCanvas, 0.2f, null );
        gachaBtn.OnClick(OnSpinBtn);
        gachaControl.Init(wheel, OnWheelStopped);
    }
	
	protected override void Start(){
		base.Start();
        Analytics.Flurry.Instance.LogEvent("play gacha" );
        AnalyticsUtil.OnStartScene("Gacha");
		UpdateButtons();
	}

    protected override void OnEscapeKey()
    {
        // GameObject.Find only returns active objects, so Escape closes the notice popup when it
        // is showing and otherwise leaves the scene.
        GameObject noticePopup = GameObject.Find("NoticePopup");
        if (noticePopup) {
            noticePopup.SetActive(false);
        }
        else
        {
            OnBackBtn();
        }
    }

    private bool CanSpin
    {
        get
        {
            int wallet = GameData.Instance.CoinCount;
            int price = GameData.Instance.GachaPrice;
            return wallet >= price ;
        }
    }

    public void OnSpinBtn()
    {
        // Blocks repeated taps while the wheel is still turning.
        if (spinning) return;

        if (!CanSpin)
        {
            noticePopup.SetActive(true);
            return;
        }

        spinning = true;
        gachaControl.StartSpin();
        UpdateButtons();
    }

    public void OnNoticeExitBtn() {
        noticePopup.SetActive(false);
    }

    void OnWheelStopped(){
		// Invoke looks the method up by name, so renaming ShowCharInfo would stop the result from
		// appearing, with no error.
		Invoke( "ShowCharInfo", 0.5f );
	}
    
    void ShowCharInfo()
    {
        spinning = false;
        UpdateButtons();
		if( gachaControl.alreadyHasCharacter ){
            var charInfo = GameResources.Instance.GetCharacterInfo(gachaControl.charIndex);
            int addCoin;
            // Refund for a duplicate by grade; for example, grade 3 gives back 500 coins, and any
            // other grade outside 1 to 3 gives 100.
            switch (charInfo.grade) {
                case 1: addCoin = 100; break;
                case 2: addCoin = 200; break;
                case 3: addCoin = 500; break;
                default: addCoin = 100; break;
            }
            GameData.Instance.CoinCount += addCoin;
            MessagePopup.Show(string.Format(Translations.Instance.GetTextValue("Gacha/DuplicateCharacterFmt"), addCoin));
        } else {
            charInfoPopup.Show();
        }
        // Saves both the deduction and grant made at spin start and any refund made here.
        GameData.Instance.Save();
	}
	
	void UpdateButtons()
    {
		gachaBtn.Disable(spinning);
	}
	
	public void OnBackBtn(){
		if( string.IsNullOrEmpty( backsceneName ) ){
			// Falls back to the main scene when Load was not given a back scene.
			backsceneName = MainScene.sceneName;
		}
        LoadingScene.LoadLevel(mainCanvas, backsceneName);
	}
}
