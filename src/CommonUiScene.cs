/*
 * Scene script whose public handlers show or hide a named loading popup, passing 5.0 when showing
 * it, and open the log view on the popup canvas.
 */
using UnityEngine;

public class CommonUiScene : SceneScript {

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
	}

	protected override void Update() {
		base.Update();
	}

	public void OnShowLoadingPopup() {
		LoadingPopup.Show("LoadingPopup", string.Empty, 5.0f);
	}

	public void OnHideLoadingPopup() {
		LoadingPopup.Hide("LoadingPopup");
	}

	public void OnShareScreenshotBtn() {
	}

	public void OnLogsBtn() {
		LogViewPopup.Show(popupCanvas);
		Debug.Log("OnLogsBtn " + Random.Range(0, 100));
	}

}
