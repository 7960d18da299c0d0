/*
 * Holds one shop row's buy button, amount and cost labels and coin image, which ShopManager.Setup
 * fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {

	public BuyButton buyBtn;
	public Text txtAmount;
	public Text txtCost;
	public Image imgCoin;

}
