using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class DailyBonusPopup : PopupMessage {
	static readonly string timeKey = "DailyBonus";

	public GachaWheel wheel;
	public Sprite[] coinImages;
	public ButtonControl startBtn;
	public DailyBonusResultPopup resultPopup;

	List<int> items;
	int resultCoins;
	int resultIndex;
	bool spinning;

	private static readonly string PrefName_BonusDay = "DailyBonusLastDay1";
	DayInfo rewardedDay;
	DayInfo now;

	struct DayInfo {
		public int year;
		public int month;
		public int day;

		public bool IsValid {
			get {
				return year > 0 && month > 0 && day > 0;
			}
		}
		public int ToInt {
			get {
				return year * 10000 + month * 100 + day;
			}
		}

		public static DayInfo From(int v) {
			return new DayInfo {
				year = v / 10000,
				month = (v / 100) % 100,
				day = v % 100,
			};
		}

		public static DayInfo From(DateTime dt) {
			return new DayInfo {
				year = dt.Year,
				month = dt.Month,
				day = dt.Day,
			};
		}

		public override string ToString() {
			return string.Format("[{0},{1},{2}]", year, month, day);
		}
	}

	// Use this for initialization
	void Start () {
		wheel.onStopped += OnWheelStopped;
		startBtn.OnClick (OnStartBtn);
	}

	void OnStartBtn() {
		if (rewardedDay.ToInt == now.ToInt) {
			return;
		}

		if (spinning) {
			return;
		}
		spinning = true;

		items = new List<int>(4);
		items.Add(RandomUtil.Pick(100, 200));
		items.Add(RandomUtil.Pick(300, 500));
		items.Add(RandomUtil.Pick(1000, 2000));
		items.Add(RandomUtil.Pick(3000, 4000));
		for (int i = 0; i < 4; i++) {
			wheel.SetTexture (i, null);
			wheel.SetSprite (i, coinImages [i]);
			wheel.SetText (i, items[i].ToString ("N0"));
		}

		var weights = new List<float>(items.Count);
		for (int i = 0; i < items.Count; i++) {
			weights.Add (1.0f / items.Count);
		}
		resultIndex = wheel.StartSpin (weights);
		resultCoins = items [resultIndex];

		startBtn.gameObject.SetActive (false);
	}

	void OnWheelStopped() {
		GameData.Instance.CoinCount += resultCoins;
		GameData.Instance.Save ();

		rewardedDay = now;
		Save ();

		StartCoroutine (OnWheelStoppedImpl());
	}

	IEnumerator OnWheelStoppedImpl() {
		yield return new WaitForSeconds(0.5f);

		if(resultCoins > 0) {
			resultPopup.ShowResult (string.Format("{0:N0}", resultCoins), coinImages[resultIndex]);
			resultCoins = 0;
			yield return new WaitForSeconds(1f);
		}
			
		Hide();
	}

#if UNITY_EDITOR
	[ContextMenu("Test:SpinFirst")]
	void TestSpinFirst() {
		wheel.test_SpinFirst = true;
	}
#endif

	public void TryShow() {
		spinning = false;

		rewardedDay = DayInfo.From(PlayerPrefs.GetInt(PrefName_BonusDay));
		now = DayInfo.From(DateTime.Now);

		if (rewardedDay.ToInt != now.ToInt) {
			startBtn.gameObject.SetActive (true);
			Show ();
		}

	}

	void Save() {
		PlayerPrefs.SetInt (PrefName_BonusDay, rewardedDay.ToInt);
	}

	#region PopupMessageImpl
	protected override void OnClickBg ()
	{
	}
	#endregion
}
