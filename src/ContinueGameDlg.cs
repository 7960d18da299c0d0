/*
 * Offers a continue after the game ends: the player either watches a rewarded ad or pays coins,
 * and the caller learns the choice through onSelectContinue. Show checks that an ad is ready and
 * fades the dialog in. The ad button reports back through the AdsButtonContext methods, which set
 * adsShowing and close the dialog on success. EndDlg is the single exit, so timeout, exit, ad
 * success and coin payment all end there.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Analytics;
using Heyzap;

public class ContinueGameDlg : PopupUI, AdsButtonContext {
	public AdsButton continueBtn;
	public ButtonControl coinBtn;
	public ButtonControl exitBtn;
	public Text txtCoinBtn;
	public Action<bool> onSelectContinue;

	bool adsShowing;
	ShopManager shopMgr;

	void Start() {
		continueBtn.context = this;
		coinBtn.OnClick (OnCoinBtn);
		exitBtn.OnClick (OnExitBtn);

		UpdateCoinBtn ();
	}

	// 충전금 보유 갯수 업데이트
	void UpdateCoinBtn() {
		int price = GameData.Instance.ContinuePrice;
		txtCoinBtn.text = "x" + price;
	}

	public void Show() {
		// With no ad ready the dialog never appears and the caller gets false at once.
		if (!AdsHelper.IsReady) {
			onSelectContinue (false);
			return;
		}

		UpdateCoinBtn ();
		adsShowing = false;
		UIUtil.FadeFromTo (this, gameObject, 0, 1, 1);
	}

	void OnTimeout() {
		if (!adsShowing) {
			EndDlg (false);
		}
	}

	void EndDlg(bool continueGame) {
		// Deactivating before the callback makes a second EndDlg in the same showing a no-op, so
		// the caller is told only once.
		if (isActiveAndEnabled) {
			gameObject.SetActive (false);
			onSelectContinue (continueGame);
		}
	}

	#region AdsButtonContext implementation
	bool AdsButtonContext.CanShowAds ()
	{
		return true;
	}

	void AdsButtonContext.OnShowAds ()
	{
		adsShowing = true;
	}

	void AdsButtonContext.OnShowAdsResult (AdsHelper.Result result)
	{
		// A failed or skipped ad leaves the dialog open for another choice.
		if (AdsHelper.IsSucceeded(result)) {
			EndDlg (true);
		}
	}
	#endregion

	void OnCoinBtn() {
		Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent ("continue coin x1000");

		UpdateCoinBtn ();

		int price = GameData.Instance.ContinuePrice;

		// 충전금 체크
		if (GameData.Instance.CoinCount < price) {
			GameObject objShopRes = Resources.Load ("prefab_ui/ShopPopup") as GameObject;
			GameObject obj = GameObject.Instantiate (objShopRes, transform.parent);
			shopMgr = obj.GetComponent<ShopManager> ();
			InitCoinInfo ();
			shopMgr.gameObject.SetActive (true);

			Debug.Log ("OnCoinBtn()");
		} else {
			GameData.Instance.CoinCount -= price;
			EndDlg(true);
		}
	}

	private void InitCoinInfo () {

		for (int i = 0, count = GameResources.Instance.NumCoinKinds; i < count; i++) {
			int id = i + 1;
			string productId = IapManager.CoinProductId (id);
			IapProduct product = IapManager.Instance.ProductFromId (productId);

			shopMgr.Setup (id, product);
		}

	}

	public void OnExitBtn() {
		EndDlg(false);
	}
}
