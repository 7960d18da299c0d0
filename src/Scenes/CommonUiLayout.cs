/*
 * Builds the common UI scene: three buttons wired to the scene script, and a silent mode checker
 * whose debug text is named RingerMode.
 */
using UnityEngine;

public static class CommonUiLayout {
	public static void Build() {
		var scene = Layout.Scene<CommonUiScene>("CommonUi");
		var tr = scene.mainCanvas.transform;
		Layout.Button("ShowLoadingBtn", tr, scene.OnShowLoadingPopup, "CommonUi/ShowLoading");
		Layout.Button("HideLoadingBtn", tr, scene.OnHideLoadingPopup, "CommonUi/HideLoading");
		Layout.Button("LogsBtn", tr, scene.OnLogsBtn, "CommonUi/Logs");
		// Object creates a plain Transform, not a RectTransform.
		var checker = Layout.Object("SilentModeChecker", tr).AddComponent<SilentModeChecker>();
		checker.dbgText = Layout.Text("RingerMode", checker.transform);
	}
}
