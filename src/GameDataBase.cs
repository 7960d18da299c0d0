using UnityEngine;

/// <summary>
/// Saved data shared by every game: the total play count and whether to log in to the game
/// center by itself on start. GameData adds the rest.
/// </summary>
public class GameDataBase : MonoBehaviour
{
    const string PlayCountKey = "PlayCount";
    const string AutoLoginKey = "AutoLogin";

    protected int playCount;
    bool autoLoginFlag;

    public int PlayCount
    {
        get { return playCount; }
    }

    /// <summary>
    /// Set when the player logs in from a button, cleared when they log out. Saved at once.
    /// </summary>
    public bool AutoLoginFlag
    {
        get { return autoLoginFlag; }
        set
        {
            autoLoginFlag = value;
            PlayerPrefs.SetInt(AutoLoginKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    protected virtual void LoadGameData()
    {
        playCount = PlayerPrefs.GetInt(PlayCountKey, 0);
        autoLoginFlag = PlayerPrefs.GetInt(AutoLoginKey, 0) != 0;
    }

    protected virtual void SaveGameData()
    {
        PlayerPrefs.SetInt(PlayCountKey, playCount);
        PlayerPrefs.SetInt(AutoLoginKey, autoLoginFlag ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Called once the game center has logged in: a connected player logs in by itself on the
    /// next start.
    /// </summary>
    public virtual void OnGameCenterConnected()
    {
        if (!autoLoginFlag)
            AutoLoginFlag = true;
    }
}
