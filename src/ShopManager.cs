/*
 * Builds the coin shop list: each Setup call clones the hidden template item under trContents and
 * fills it from an IapProduct and IapManager's coin amounts.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour {
	public ShopItem item;
	public Transform trContents;
	public Sprite[] imgItems;

	void Start() {
		// The template stays hidden; only its clones are shown.
		item.gameObject.SetActive (false);
	}

	public void Setup (int id, IapProduct product) {
		ShopItem shopItem = GameObject.Instantiate (item.gameObject).GetComponent<ShopItem> ();
		shopItem.transform.SetParent (trContents);
		shopItem.name = "coin" + id;
		shopItem.transform.localRotation = Quaternion.identity;
		shopItem.transform.localScale = Vector3.one;

		var numCoinKind = GameResources.Instance.NumCoinKinds;
		// Rows step down 110 units per id around the middle; with 6 coin kinds, id 1 sits at y 220
		// and id 6 at y -330.
		int rowOffset = numCoinKind / 2 - id;
		shopItem.transform.localPosition = Vector3.up * rowOffset * 110;

		// 구글 인앱
		shopItem.buyBtn.Setup (product);

		int idx = id - 1;
		shopItem.txtAmount.text = "x" + IapManager.Instance.GetCoinDatas [idx].ToString();
		shopItem.txtCost.text = GetCostText (id);
		// A missing sprite for this id falls back to the first sprite.
		if (imgItems [id - 1] != null) {
			shopItem.imgCoin.sprite = imgItems [id - 1];
		} else {
			shopItem.imgCoin.sprite = imgItems [0];
		}
	}

	private string GetCostText(int id) {
		switch (id) {
		case 1:
			return "$0.99";
		case 2:
			return "$1.99";
		case 3:
			return "$4.99";
		case 4:
			return "$9.99";
		case 5:
			return "$14.99";
		case 6:
			return "$29.99";
		// Ids outside 1 to 6 show "$0.00".
		default:
			return "$0.00";
		}
	}

	public void OnExitBtn() {
		gameObject.SetActive (false);
	}
}
