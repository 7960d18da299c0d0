/*
 * Fills one row of the achievements list from an AchievementInfo: the translated title, the
 * progress text, the reward for the current goal, and whether it can be claimed. Clicks go to
 * whoever set onClick, and itemIndex tells that listener which row was pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementItemView : MonoBehaviour
{
	public Image icon;
	public Text titleText;
	public Text detailText;
	public Image rewardIcon;
	public Image completeIcon;
	public Text rewardText;
	public RawImage rewardImage;
	public Image bgImg;
	public Transform receiveBtn;
	public Color grayColor;

	public System.Action<AchievementItemView> onClick;

	private Color originBgColor;

	public int itemIndex { get; set; }

	void Awake()
	{
		// The starting color is cached so a row can switch back from grayColor once it has a
		// claimable reward.
		originBgColor = bgImg.color;
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		if (onClick != null)
			onClick(this);
	}

	public void UpdateView(AchievementsScene scene, AchievementInfo info, GameMode gm)
	{
		titleText.text = Translations.Instance.GetTextValue(info.achievement.ToString());
		detailText.text = info.GetProgress();

		GameDataStructures.AchievementReward rw = info.GetReward();
		// Coins take precedence over a character, and characterId is one-based with 0 meaning
		// none. With neither reward, the completion mark shows instead.
		if (rw.coin > 0)
		{
			rewardIcon.enabled = true;
			rewardText.enabled = true;
			rewardText.text = rw.coin.ToString("N0");
			rewardImage.enabled = false;
			rewardImage.texture = null;
			completeIcon.enabled = false;
		}
		else if (rw.characterId > 0)
		{
			rewardIcon.enabled = false;
			rewardText.enabled = false;
			rewardImage.enabled = true;
			rewardImage.texture = GameResources.Instance.GetTextureByCharacterIndex(rw.characterId - 1);
			completeIcon.enabled = false;
		}
		else
		{
			rewardIcon.enabled = false;
			rewardText.enabled = false;
			rewardImage.enabled = false;
			rewardImage.texture = null;
			completeIcon.enabled = true;
		}
			
		if (info.HasReward)
		{
			bgImg.color = originBgColor;
			receiveBtn.gameObject.SetActive(true);
		}
		else
		{
			bgImg.color = grayColor;
			receiveBtn.gameObject.SetActive(false);
		}

		// Picks one of four sprites: add 1 when the current goal is met and 2 for accumulating
		// types, so a met accumulating goal uses index 3.
		icon.sprite = scene.achievementIcons[(info.IsCompleted ? 1 : 0) + (info.isAccType ? 2 : 0)];
	}
}
