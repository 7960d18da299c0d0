/*
 * Shows a tab's badge with a count, and hides it when the count is zero or negative.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementTabItemView : MonoBehaviour
{
	public Transform newCount;
	public Text newCountText;

	public void SetNewCount(int v)
	{
		if (v <= 0)
		{
			newCount.gameObject.SetActive(false);
		}
		else
		{
			newCountText.text = v.ToString();
			newCount.gameObject.SetActive(true);
		}
	}
}
