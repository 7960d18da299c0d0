/*
 * Builds the achievements scene in code: the shared scene objects, a list background, a tab bar,
 * the list with its row template, the icon and background sprite sets, and a back button. Build
 * fills the AchievementsScene fields one at a time, calling Tabs for the tab bar and Item for the
 * row template that the list view is given as itemPrefab.
 */
using UnityEngine;
using UnityEngine.UI;

public static class AchievementsLayout {
	public static void Build() {
		var scene = Layout.Scene<AchievementsScene>(AchievementsScene.sceneName);
		var tr = scene.mainCanvas.transform;
		// The background is 680 wide, 40 wider than the 640-wide list drawn over it at the same
		// centre.
		scene.listBg = Layout.Image("ListBg", tr, 680, 900);
		scene.tabView = Tabs(tr);
		scene.listView = Layout.Add<ListWithPrefabUI>("List", tr, 0, 0, 640, 900);
		scene.listView.itemPrefab = Item(scene.listView.transform);
		scene.completedText = Layout.Text("Completed", tr);
		scene.achievementIcons = new[] { Layout.Sprite("achv_icon"), Layout.Sprite("achv_icon_done"), Layout.Sprite("achv_icon_acc"), Layout.Sprite("achv_icon_acc_done") };
		scene.listBgImages = new[] { Layout.Sprite("achv_bg_easy"), Layout.Sprite("achv_bg_normal"), Layout.Sprite("achv_bg_hard") };
		Layout.Button("BackBtn", tr, scene.OnBackBtn, "Achievements/Back");
	}

	/// <summary>
	/// One tab per game mode, in the order of GameMode, each with its badge of unclaimed rewards.
	/// </summary>
	static TabUI Tabs(Transform parent) {
		// The bar is centred 500 above the middle, above the 900-high list.
		var tabs = Layout.Add<TabUI>("Tabs", parent, 0, 500, 680, 100);
		tabs.bgImage = tabs.gameObject.AddComponent<Image>();
		string[] names = { "Easy", "Normal", "Hard" };
		for (int i = 0; i < names.Length; i++) {
			var toggle = Layout.Toggle(names[i] + "Tab", tabs.transform, i == 0);
			// The tabs sit 220 apart around the bar's centre: i = 0, 1, 2 gives x = -220, 0, 220.
			// Only the first tab starts on.
			toggle.transform.localPosition = new Vector3(i * 220 - 220, 0, 0);
			toggle.gameObject.AddComponent<ToggleControl>();
			// Turning a tab on turns the others off, as a toggle group does.
			int index = i;
			// The listener uses the copy in index because a lambda that captured i would see the
			// loop's final value, 3, for every tab.
			toggle.onValueChanged.AddListener(on => { if (on) tabs.SetValue(index); });
			Layout.Text("Text", toggle.transform, "", "Achievements/" + names[i]);
			var view = toggle.gameObject.AddComponent<AchievementTabItemView>();
			// Each tab's badge is a 40x40 image with its count text as a child. Both go to the
			// tab's AchievementTabItemView.
			view.newCount = Layout.Image("Badge", toggle.transform, 40, 40).transform;
			view.newCountText = Layout.Text("Count", view.newCount);
		}
		return tabs;
	}

	/// <summary>
	/// The row the list clones: an inactive template whose whole area is the claim button.
	/// </summary>
	static RectTransform Item(Transform parent) {
		var bg = Layout.Image("AchievementItem", parent, 640, 140);
		// The template is 640x140, the list's width, placed 380 above the list's centre.
		bg.transform.localPosition = new Vector3(0, 380, 0);
		bg.gameObject.AddComponent<Button>();
		var item = bg.gameObject.AddComponent<AchievementItemView>();
		item.bgImg = bg;
		item.grayColor = new Color(0.5f, 0.5f, 0.5f, 1);
		item.icon = Layout.Image("Icon", bg.transform);
		item.titleText = Layout.Text("Title", bg.transform);
		item.detailText = Layout.Text("Detail", bg.transform);
		item.rewardIcon = Layout.Image("RewardIcon", bg.transform);
		item.rewardText = Layout.Text("Reward", bg.transform);
		item.rewardImage = Layout.Add<RawImage>("RewardImage", bg.transform);
		item.completeIcon = Layout.Image("CompleteIcon", bg.transform);
		item.receiveBtn = Layout.Image("Receive", bg.transform).transform;
		Layout.Text("Text", item.receiveBtn, "", "Achievements/Receive");
		// The template is deactivated only after all its children are attached. The returned
		// RectTransform is what Build stores as itemPrefab.
		bg.gameObject.SetActive(false);
		return bg.GetComponent<RectTransform>();
	}
}
