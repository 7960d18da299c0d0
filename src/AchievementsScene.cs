/*
 * Shows one game mode's achievements per tab, with the GameMode.None entries appended after each
 * mode's own list. The tab index is cast straight to GameMode, so tab order must match the enum
 * order. Selecting a tab rebuilds the status text, the tab badges and the list. Clicking a row
 * with a claimable reward grants coins or a character, advances that achievement's goal and
 * rebuilds all three. Load stores a static back scene that the back button returns to.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsScene : SceneScript
{
	public static readonly string sceneName = "Achievements";

	public TabUI tabView;
	public ListWithPrefabUI listView;
	public Image listBg;
	public Text completedText;
	public Sprite[] achievementIcons;
	public Sprite[] listBgImages;

	private int currentTab = -1;
	private static string backsceneName;

    public static void Load(SceneScript prevScene, string backscene)
    {
		backsceneName = backscene;
		LoadingScene.LoadLevel(prevScene.popupCanvas, sceneName);
    }

    protected override void Awake()
    {
        base.Awake();
		bgmId = 2;
        FadeInOutScreen.StartFadeIn(popupCanvas, 0.3f);
    }

	protected override void Start()
	{
		base.Start();

		AnalyticsUtil.OnStartScene("Achievements");

		// Opens on the tab of the last game's mode, clamped to the tab range: a mode value of 7
		// with 4 tabs opens tab 3.
		int idx = Mathf.Clamp((int)GameData.Instance.lastGameResult.Result.gameMode, 0, tabView.NumTabs - 1);
		tabView.onValueChanged += OnTabChanged;
		tabView.SetValue(idx);
		// SetValue fires OnTabChanged only when a toggle actually turns on, so this direct call
		// covers a tab that was already on. The currentTab guard stops a double rebuild.
		OnTabChanged(idx);
	}

	protected override void OnEscapeKey()
	{
		OnBackBtn();
	}

	void OnTabChanged(int tab)
	{
		if (currentTab == tab) return;

        Debug.Log("Tab " + tab);
		currentTab = tab;

		if (currentTab >= 0 && currentTab < listBgImages.Length)
		{
			listBg.sprite = listBgImages[currentTab];
		}

		UpdateStatusText();
		UpdateTabs();
		UpdateList();

		Debug.Log("listView.NumItems " + listView.ListSize);
	}

	AchievementInfo GetAchievementInfoAt(int index)
    {
		GameMode gm = (GameMode)currentTab;
		int modeCount = GameData.Achievements.GetListSize(gm);
		// Indexes past the mode's own entries map into the None list: with 9 mode entries, index 9
		// is None entry 0.
		return (index < modeCount) ? GameData.Achievements.GetByIndex(gm, index) : GameData.Achievements.GetByIndex(GameMode.None, index - modeCount);
    }

    void UpdateStatusText()
    {
		int nc = GameData.Achievements.GetNumCompletedAchievements((GameMode)currentTab) + GameData.Achievements.GetNumCompletedAchievements(GameMode.None);
		int ng = GameData.Achievements.GetNumGoals((GameMode)currentTab) + GameData.Achievements.GetNumGoals(GameMode.None);
        completedText.text = string.Format("{0} / {1}", nc, ng);
    }

    void UpdateTabs()
    {
		for (int gm = 0; gm < tabView.NumTabs; gm++)
		{
			var tabItemView = tabView.GetTab(gm).GetComponent<AchievementTabItemView>();

			// None's waiting rewards are added to every tab's badge, since None entries appear
			// under every tab.
			tabItemView.SetNewCount(GameData.Achievements.GetNumRewards((GameMode)gm) + GameData.Achievements.GetNumRewards(GameMode.None));
        }
    }

    void OnClickItem(AchievementItemView itemView)
    {
		int index = itemView.itemIndex;
        AchievementInfo info = GetAchievementInfoAt(index);

        if (info.HasReward)
        {
            GameDataStructures.AchievementReward rw = info.GetReward();
            if (rw.coin > 0)
            {
				GameData.Instance.CoinCount += rw.coin;
				AnalyticsUtil.Event("Achievement", "Reward", string.Format("{0} {1} coins", info.KeyName, rw.coin), rw.coin);
			}
            else
            {
                // Any reward without coins is treated as a character, converting the one-based
                // characterId to a zero-based index.
                int charIdx = rw.characterId - 1;
                GameData.Instance.SetHasCharacter(charIdx, true);
                GameData.Instance.CurrentCharacter = charIdx;
                AnalyticsUtil.Event("Achievement", "Reward", string.Format("{0} char{1}", info.KeyName, rw.characterId),  rw.characterId);
            }

            // This runs after granting, so the HasReward and GetReward calls above still referred
            // to the goal being claimed.
            info.SetRewarded();
            UpdateStatusText();
			UpdateTabs();
			UpdateList();
            AudioFx.OnReward();
        }
    }

    void UpdateList()
    {
		int modeSize = GameData.Achievements.GetListSize((GameMode)currentTab);
		int size = modeSize + GameData.Achievements.GetListSize(GameMode.None);
		listView.SetListSize(size);
		for (int i = 0; i < size; i++)
		{
            UpdateListItem(i, listView.GetItemAt(i));
        }
    }

    void UpdateListItem(int index, RectTransform itemView)
    {
		AchievementInfo info = GetAchievementInfoAt(index);
        AchievementItemView itemScript = itemView.GetComponent<AchievementItemView>();
        itemScript.UpdateView(this, info, (GameMode)currentTab);
		itemScript.itemIndex = index;
        // Assigning rather than adding keeps a single handler per row, however often the list is
        // rebuilt.
        itemScript.onClick = OnClickItem;
    }

    public void OnBackBtn()
    {
        // Falls back to the main scene when Load never supplied a back scene.
        if (string.IsNullOrEmpty(backsceneName)) backsceneName = MainScene.sceneName;
		LoadingScene.LoadLevel(popupCanvas, backsceneName);
    }

    public void OnGameCenterBtn()
    {
    }
}
