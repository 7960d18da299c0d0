using UnityEngine;
using UnityEngine.UI;

public class GameCenterBtn : ButtonControl {
	//=============================
	// nested types
	public enum Action {
		Login,
		Logout,
		LeaderBoard,
		Achievements,
		LoginOrGameCenter,
	}

	//=============================
	// fields
	public Action action;
	public Sprite imageForIos;

	//=============================
	// properties
	bool IsIosPlatform { 
		get {
			#if UNITY_IOS
			return true;
			#else
			return false;
			#endif
		}
	}

	//=============================
	// monobehaviour
	protected override void Start() {
		base.Start ();
		if (IsIosPlatform) {
			if (imageForIos == null) {
				gameObject.SetActive(false);
			} else {
				var img = Button.targetGraphic as Image;
				if (img != null) {
					img.sprite = imageForIos;
				}
			}
		}
	}

	void Update() {
		if (isActiveAndEnabled) {
			if (GameCenter.Instance.IsConnected) {
				Button.interactable = action != Action.Login;
			} else if(GameCenter.Instance.IsConnecting) {
				Button.interactable = false;
			} else {
				Button.interactable = action == Action.Login || action == Action.LoginOrGameCenter;
			}
		}
	}

	//=============================
	// overrides	
	protected override void OnClick ()
	{
		if (GameCenter.Instance.IsConnecting) {
			return;
		}
		switch (action) {
		case Action.Login:
			DoLogin ();
			break;
		case Action.LoginOrGameCenter:
			if (GameCenter.Instance.IsConnected) {
				ShowGameCenterDialog ();
			} else {
				DoLogin ();
			}
			break;
		case Action.LeaderBoard:
			if (GameCenter.Instance.IsConnected) {
				GameCenter.Instance.ShowLeaderboardUI (GameData.Instance.currentGameSetup.gameMode);
			}
			break;
		case Action.Achievements:
			if (GameCenter.Instance.IsConnected) {
				GameCenter.Instance.ShowAchievementsUI ();
			}
			break;
		case Action.Logout:
			if (GameCenter.Instance.IsConnected) {
				GameData.Instance.AutoLoginFlag = false;
				GameCenter.Instance.Logout ();
			}
			break;
		}
	}

	//=============================
	// methods
	void DoLogin() {
		if(!GameCenter.Instance.IsConnected) {
			GameData.Instance.AutoLoginFlag = true;
			GameCenter.Instance.Login ();
		}
	}

	void ShowGameCenterDialog() {
		GameCenterDlg.ToggleDialog (SceneScript.Current.popupCanvas, "GameCenterDlg");
	}
}
