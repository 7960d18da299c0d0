using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popups loaded from Resources/prefab_ui. Their roots carry a RectTransform, whose placement
/// PopupUI.CreateDialog copies to the clone.
/// </summary>
public static class PopupLayouts {
	public static Object MessagePopup() {
		// A click anywhere on the popup closes it.
		var root = Layout.Image("MessagePopup", null, 600, 400).gameObject;
		root.AddComponent<Button>();
		root.AddComponent<MessagePopup>().messageText = Layout.Text("Message", root.transform);
		return root;
	}

	public static Object YesNoPopup() {
		var popup = Layout.Image("YesNoPopup", null, 600, 400).gameObject.AddComponent<YesNoPopup>();
		Layout.Text("Message", popup.transform, "", "Quit/Message");
		popup.yesBtn = Layout.Button("YesBtn", popup.transform, null, "Popup/Yes");
		popup.noBtn = Layout.Button("NoBtn", popup.transform, null, "Popup/No");
		return popup.gameObject;
	}

	public static Object ShopPopup() {
		return Shop("ShopPopup", null).gameObject;
	}

	public static Object LoadingPopup() {
		var popup = Layout.Image("LoadingPopup", null, 720, 1280).gameObject.AddComponent<LoadingPopup>();
		Layout.Text("Title", popup.transform, "", "Popup/Loading");
		popup.messageText = Layout.Text("Message", popup.transform);
		return popup.gameObject;
	}

	public static Object LogViewPopup() {
		var popup = Layout.Image("LogViewPopup", null, 720, 1280).gameObject.AddComponent<LogViewPopup>();
		popup.logText = Layout.Text("Log", popup.transform);
		popup.closeBtn = Layout.Button("CloseBtn", popup.transform, null, "Popup/Close");
		return popup.gameObject;
	}

	/// <summary>
	/// The coin shop, in Main and as a prefab: a hidden row template that ShopManager.Setup clones
	/// into the contents, one row per coin pack.
	/// </summary>
	public static ShopManager Shop(string name, Transform parent) {
		var shop = Layout.Image(name, parent, 720, 1280).gameObject.AddComponent<ShopManager>();
		Layout.Text("Title", shop.transform, "", "Shop/Title");
		shop.trContents = Layout.Rect("Contents", shop.transform, 0, 0, 600, 700);
		shop.item = Layout.Add<ShopItem>("Item", shop.trContents, 0, 0, 600, 100);
		var tr = shop.item.transform;
		shop.item.imgCoin = Layout.Image("Coin", tr, 80, 80);
		shop.item.txtAmount = Layout.Text("Amount", tr);
		shop.item.buyBtn = Layout.Button<BuyButton>("BuyBtn", tr);
		shop.item.txtCost = Layout.Text("Cost", shop.item.buyBtn.transform);
		shop.imgItems = new Sprite[6];
		for (int i = 0; i < shop.imgItems.Length; i++) {
			shop.imgItems[i] = Layout.Sprite("shop_coin" + (i + 1));
		}
		Layout.Button("ExitBtn", shop.transform, shop.OnExitBtn, "Shop/Close");
		return shop;
	}
}
