/*
 * Builds the gacha scene: the wheel, the spin and back buttons, and, on the popup canvas, a
 * character info popup and a not-enough-coins notice. Wheel is public because MainLayout's daily
 * bonus popup builds the same wheel.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GachaLayout {
	public static void Build() {
		var scene = Layout.Scene<GachaScene>(GachaScene.sceneName);
		var tr = scene.mainCanvas.transform;
		scene.wheel = Wheel(tr);
		scene.gachaBtn = Layout.Button<GachaButton>("SpinBtn", tr, null, "Gacha/Spin");
		Layout.Button("BackBtn", tr, scene.OnBackBtn, "Gacha/Back");
		scene.charInfoPopup = CharInfoPopup(scene.popupCanvas.transform);
		scene.noticePopup = NoticePopup(scene.popupCanvas.transform, scene);
	}

	public static GachaWheel Wheel(Transform parent) {
		// The wheel is centred 100 above the middle, and its image fills the same 600x600 area.
		var wheel = Layout.Add<GachaWheel>("Wheel", parent, 0, 100, 600, 600);
		wheel.wheelImage = Layout.Image("WheelImage", wheel.transform, 600, 600).transform;
		// The first slot sits at the top; the wheel clones it for the other three.
		var item = Layout.Add<GachaItemUI>("Item", wheel.wheelImage, 0, 200, 150, 150);
		item.texImage = Layout.Add<RawImage>("Texture", item.transform);
		item.spriteImage = Layout.Image("Sprite", item.transform);
		item.text = Layout.Text("Text", item.transform);
		wheel.item1 = item;
		// The arrow hangs from the wheel, not from the image, so it stays still. At y = 320 it
		// sits just past the image's 300 radius, above the top slot.
		wheel.arrow = Layout.Image("Arrow", wheel.transform, 60, 100).gameObject.AddComponent<WheelArrow>();
		wheel.arrow.transform.localPosition = new Vector3(0, 320, 0);
		wheel.questionTexture = Layout.Texture("question");
		return wheel;
	}

	static CharInfoPopup CharInfoPopup(Transform parent) {
		var popup = Layout.Image("CharInfoPopup", parent, 720, 1280).gameObject.AddComponent<CharInfoPopup>();
		popup.shineFx = Layout.Object("Shine", popup.transform).transform;
		Layout.Image("Ring1", popup.shineFx, 600, 600);
		Layout.Image("Ring2", popup.shineFx, 600, 600);
		popup.starsFx = Layout.Object("Stars", popup.transform).transform;
		// There are five stars 120 apart at y = 300: i = 0 to 4 gives x = -240, -120, 0, 120, 240.
		for (int i = 0; i < 5; i++) {
			Layout.Image("Star" + i, popup.starsFx, 40, 40).transform.localPosition = new Vector3(i * 120 - 240, 300, 0);
		}
		popup.characterLink = Layout.PlayerView("Character", popup.transform);
		popup.charNameText = Layout.Text("CharName", popup.transform);
		popup.charDescText = Layout.Text("CharDesc", popup.transform);
		return popup;
	}

	static GameObject NoticePopup(Transform parent, GachaScene scene) {
		var popup = Layout.Image("NoticePopup", parent, 600, 400).gameObject;
		Layout.Text("Message", popup.transform, "", "Gacha/NotEnoughCoins");
		Layout.Button("NoticeExitBtn", popup.transform, scene.OnNoticeExitBtn, "Gacha/NoticeOk");
		// The notice starts hidden. It has no script of its own, so the scene keeps the bare
		// GameObject.
		popup.SetActive(false);
		return popup;
	}
}
