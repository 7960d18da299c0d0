/*
 * Implements GameCenterImpl by logging each call to the Unity console and keeping a simple
 * connected flag instead of reaching a service. Login connects at once and calls
 * GameCenter.OnConnectResult(true); Logout clears the flag.
 */
using UnityEngine;

public class GameCenterFake : GameCenterImpl
{
    /// <summary>
    /// The owner notified of connection results.
    /// </summary>
    GameCenter gameCenter;
    bool connected;

    public GameCenterFake(GameCenter gameCenter)
    {
        this.gameCenter = gameCenter;
    }

    public void Start()
    {
    }

    public void Destroy()
    {
    }

    /// <summary>
    /// The callback runs synchronously inside Login, so the caller sees OnConnectResult before
    /// Login returns.
    /// </summary>
    public void Login()
    {
        Debug.Log ("Login..");
        connected = true;
        gameCenter.OnConnectResult (true);
    }

    public bool Logout ()
    {
        Debug.Log ("Logout..");
        connected = false;
        return true;
    }

    public bool IsConnected {
        get {
            return connected;
        }
    }

    /// <summary>
    /// Never reports a connection in progress, because Login completes immediately.
    /// </summary>
    public bool IsConnecting {
        get {
            return false;
        }
    }

    public void ReportScore(long score, string leaderboardID)
    {
        Debug.Log ("ReportScore .. " + score + " @ " + leaderboardID);
    }


    /// <summary>
    /// {1:N0} formats progress with no decimals, so 100.0f logs as "100".
    /// </summary>
    public void ReportProgress(string id, float progress)
    {
        Debug.LogFormat ("ReportProgress {0} {1:N0}%", id, progress);
    }

    public void ShowLeaderboardUI(string id)
    {
        Debug.Log ("ShowLeaderboardUI .. " + id);
    }

    public void ShowAchievementsUI()
    {
        Debug.Log ("ShowAchievementsUI ..");
    }

    public void OnShareBtn (string filePath, string msg)
    {
        Debug.Log ("OnShareBtn: " + msg + " - " + filePath);
    }

    /// <summary>
    /// Images are saved under Application.persistentDataPath.
    /// </summary>
    public string GetImageSaveDir()
    {
        return Application.persistentDataPath;
    }

    public void UnlockAchievementCharacter(int index) {}
    public void UnlockAchievementPageWithId(int index) {}

    public void OnRateBtn()
    {
        Debug.Log ("OnRateBtn: NotImpl");
    }
}
