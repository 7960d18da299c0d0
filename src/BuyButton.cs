using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buys one in-app product. It shows only for a valid product that the store offers, with the
/// store's price.
/// </summary>
public class BuyButton : ButtonControl {

	public Text priceText;

	IapProduct product;

	/// <summary>
	/// IapProduct.None hides the button, e.g. for a character already owned.
	/// </summary>
	public void Setup(IapProduct product) {
		this.product = product;
		bool visible = product.IsValid && product.availableToPurchase;
		if (visible && priceText != null) {
			priceText.text = product.localizedPriceString;
		}
		gameObject.SetActive(visible);
	}

	protected override void OnClick() {
		if (product.IsValid) {
			IapManager.Instance.BuyProduct(product.productId);
		}
		base.OnClick();
	}
}
