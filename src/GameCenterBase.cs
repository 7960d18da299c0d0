using System;
using UnityEngine;

/// <summary>
/// Hands every game center call to the platform's impl, which GameCenter sets up. The impl answers
/// a login through OnConnectResult.
/// </summary>
public class GameCenterBase : MonoBehaviour {
	public static int appStoreAppId;
	public static string appStoreUrl;
	public static string playStoreUrl;

	protected GameCenterImpl impl;

	/// <summary>
	/// Raised on every login result and on logout; read IsConnected for the new state.
	/// </summary>
	public event Action onConnectionStatusChanged;

	public bool IsConnected {
		get { return impl.IsConnected; }
	}

	public bool IsConnecting {
		get { return impl.IsConnecting; }
	}

	protected virtual void Start() {
		impl.Start();

		// Logs in by itself only when the player logged in from a button before and did not log out.
		if (GameData.Instance.AutoLoginFlag) {
			Login();
		}
	}

	protected virtual void OnDestroy() {
		impl.Destroy();
	}

	public void Login() {
		if (!impl.IsConnected && !impl.IsConnecting) {
			impl.Login();
		}
	}

	public void Logout() {
		impl.Logout();
		RaiseConnectionStatusChanged();
	}

	public void OnConnectResult(bool connected) {
		Debug.Log("GameCenter connected: " + connected);
		RaiseConnectionStatusChanged();

		if (connected) {
			GameData.Instance.OnGameCenterConnected();
		}
	}

	void RaiseConnectionStatusChanged() {
		if (onConnectionStatusChanged != null) {
			onConnectionStatusChanged();
		}
	}

	public void ReportScore(long score, string leaderboardID) {
		impl.ReportScore(score, leaderboardID);
	}

	public void ReportProgress(string id, float progress) {
		impl.ReportProgress(id, progress);
	}

	public void ShowLeaderboardUI(string id) {
		impl.ShowLeaderboardUI(id);
	}

	public void ShowAchievementsUI() {
		impl.ShowAchievementsUI();
	}
}
