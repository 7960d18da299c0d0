/*
 * Builds the character select scene. Its text fields and buttons go on the main canvas. A
 * character list with a back and a front player view is placed in world space outside the canvas.
 * CharList sets up the list's two views, the character and shadow materials, and the tint for
 * characters that are not owned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static class CharLayout {
	public static void Build() {
		var scene = Layout.Scene<CharScene>(CharScene.sceneName);
		// The character row is measured in world units of a camera 10 units high.
		scene.mainCanvas.worldCamera.orthographicSize = 5;
		// The EventTrigger goes on the canvas object that holds the scene script.
		scene.gameObject.AddComponent<EventTrigger>();
		var tr = scene.mainCanvas.transform;
		scene.charListScroll = CharList();
		scene.charNameText = Layout.Text("CharName", tr);
		scene.charDescText = Layout.Text("CharDesc", tr);
		scene.charNumText = Layout.Text("CharNum", tr);
		scene.playBtn = Layout.Button("PlayBtn", tr, scene.OnStartGameBtn, "Char/Play");
		scene.adsBtn = Layout.Button<AdsButton>("AdsBtn", tr, null, "Char/DoubleCoins");
		scene.buyBtn = Layout.Button<BuyButton>("BuyBtn", tr);
		scene.buyBtn.priceText = Layout.Text("Price", scene.buyBtn.transform);
		scene.gachaBtn = Layout.Button<ButtonControl>("GachaBtn", tr, null, "Char/Gacha");
		scene.restorePurchasesBtn = Layout.Button("RestorePurchasesBtn", tr, scene.OnRestorePurchasesBtn, "Char/RestorePurchases");
		Layout.Button("HomeBtn", tr, scene.OnHomeBtn, "Char/Home");
	}

	static CharListScroll CharList() {
		// The list is created with no parent, so it sits at the scene root, 10 units ahead of the
		// camera along z and 1 below its centre.
		var list = Layout.Object("CharList").AddComponent<CharListScroll>();
		list.transform.localPosition = new Vector3(0, -1, 10);
		list.backPlayer = Layout.PlayerView("BackPlayer", list.transform);
		// The back view sits 2 above and 2 behind the front view. The front view is drawn 1.5
		// times larger.
		list.backPlayer.transform.localPosition = new Vector3(0, 2, 2);
		list.frontPlayer = Layout.PlayerView("FrontPlayer", list.transform);
		list.frontPlayer.transform.localScale = Vector3.one * 1.5f;
		list.charMaterial = Layout.Material("char");
		list.shadowMaterial = Layout.Material("char_shadow");
		// Unowned characters are tinted dark gray, at a fifth of full brightness.
		list.unownedCharColor = new Color(0.2f, 0.2f, 0.2f, 1);
		return list;
	}
}
