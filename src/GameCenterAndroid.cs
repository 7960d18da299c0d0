/*
 * Connects the game center calls to Google Play Games: Start activates the platform, Login starts
 * authentication and marks a connection in progress, and the answer goes to the owning GameCenter
 * through OnConnectResult unless Destroy has cleared it. Score and progress reports are sent
 * without waiting for an answer, and their results are only logged. Sharing goes through
 * SocialHelper and rating opens the Play Store address held by GameCenterBase.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Google Play Games sign-in, leaderboards and achievements. Ids are the GPGSIds values.
/// </summary>
public class GameCenterAndroid : GameCenterImpl
{
    GameCenter gameCenter;
    /// <summary>
    /// True from Login until the authentication answer arrives, so GameCenterBase.Login does not
    /// start a second sign-in meanwhile.
    /// </summary>
    bool connecting;

    public GameCenterAndroid(GameCenter gameCenter)
    {
        this.gameCenter = gameCenter;
    }

    public void Start()
    {
        PlayGamesPlatform.Activate ();
    }

    public void Destroy()
    {
        // A sign-in answer arriving after this is dropped.
        gameCenter = null;
    }

    public void Login()
    {
        Debug.Log ("Login..");
        connecting = true;
        PlayGamesPlatform.Instance.Authenticate (OnAuthenticated);
    }

    void OnAuthenticated(bool success)
    {
        // Cleared before the callback so IsConnecting already reads false inside OnConnectResult.
        connecting = false;
        if (gameCenter != null)
        {
            gameCenter.OnConnectResult (success);
        }
    }

    public bool Logout ()
    {
        Debug.Log ("Logout..");
        PlayGamesPlatform.Instance.SignOut ();
        return true;
    }

    /// <summary>
    /// Read from the platform's local user rather than kept here, so a sign-out is seen at once.
    /// </summary>
    public bool IsConnected {
        get {
            return PlayGamesPlatform.Instance.localUser.authenticated;
        }
    }

    public bool IsConnecting {
        get {
            return connecting;
        }
    }

    public void ReportScore(long score, string leaderboardID)
    {
        // Modes without a leaderboard give an empty id.
        if (string.IsNullOrEmpty (leaderboardID))
            return;

        PlayGamesPlatform.Instance.ReportScore (score, leaderboardID, (ok) => {
            Debug.Log ("ReportScore " + score + " @ " + leaderboardID + ": " + ok);
        });
    }

    public void ReportProgress(string id, float progress)
    {
        // The result of the report is only logged; a failed report is not retried.
        PlayGamesPlatform.Instance.ReportProgress (id, progress, (ok) => {
            Debug.LogFormat ("ReportProgress {0} {1:N0}%: {2}", id, progress, ok);
        });
    }

    public void ShowLeaderboardUI(string id)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI (id);
    }

    public void ShowAchievementsUI()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI ();
    }

    public void OnShareBtn (string filePath, string msg)
    {
        SocialHelper.SocialManager.ShareUrl (SocialHelper.Provider.Common, msg, filePath);
    }

    public string GetImageSaveDir()
    {
        return Application.persistentDataPath;
    }

    public void OnRateBtn()
    {
        Application.OpenURL (GameCenterBase.playStoreUrl);
    }
}
