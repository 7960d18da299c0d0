/*
 * Holds the player's persistent game state in one MonoBehaviour singleton that is created on first
 * access, survives scene loads and saves on disable. Init builds the config, starts its loader,
 * creates the achievements manager and loads per-mode play counts. Coins, current character, owned
 * characters, audio and best scores sit in PlayerPref wrappers that read lazily and write on
 * change. OnGameOver updates the mode's best score, stores a LastGameResult and forwards the run
 * to the achievements manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameData : GameDataBase
{
    #region Singleton
    static GameData instance;
    public GameConfig.Config config;
    /// <summary>
    /// Static and set only by Init, so it exists once Instance has been created.
    /// </summary>
    static AchievementsMgr achievements;

    public static GameData Instance
    {
        get
        {
            // The first access builds the object, so no scene has to contain a GameData.
            return instance ?? CreateInstance();
        }
    }

    static GameData CreateInstance()
    {
        GameObject go = new GameObject ();
        go.name = "GameData";
        // instance is assigned before Init, so code reached from Init that reads Instance finds
        // this object instead of creating a second one.
        instance = go.AddComponent<GameData> ();
        instance.Init ();
        UnityEngine.Object.DontDestroyOnLoad (go);
        return instance;
    }

    public static AchievementsMgr Achievements
    {
        // Reading Instance forces creation, and creation is what assigns the static achievements
        // field; CheckInit itself does nothing.
        get { Instance.CheckInit(); return achievements; }
    }
    #endregion

    #region Game Result
    [NonSerialized]
    public GameSetup currentGameSetup;

    [NonSerialized]
    public LastGameResult lastGameResult;
    #endregion

    #region Game Data
    /// <summary>
    /// Indexed by the GameMode value cast to int, so every mode value must be below ModeCount.
    /// </summary>
    int[] playCounts = new int[(int)GameMode.ModeCount];

    PlayerPrefInt coinCount = new PlayerPrefInt("CoinCount", 0);
    public readonly int GachaPrice = 3000;
    public readonly int ContinuePrice = 1000;

    #endregion

    PlayerPrefInt currentCharacter = new PlayerPrefInt("CurChar", 0);

    PlayerPrefString myCharacterList = new PlayerPrefString ("newMyCharList");
    PlayerPrefInt audioEnabled = new PlayerPrefInt ("AudioEnabled", 1);

    Dictionary<GameMode, PlayerPrefInt> bestScores = new Dictionary<GameMode, PlayerPrefInt> ();

    void Init()
    {
        config = new GameConfig.Config ();
        new GameConfigLoader (config).StartLoading ();
        achievements = new AchievementsMgr ();
        achievements.Init ();

        LoadGameData ();
    }

    void Awake()
    {
    }

    void OnDisable()
    {
        Save ();
    }

    void Start()
    {
    }

    public void CheckInit()
    {
    }

    /// <summary>
    /// Bumps both the inherited total and the per-mode counter, then saves at once. The mode is
    /// cast to an index, so a value outside 0..ModeCount-1 throws.
    /// </summary>
    public void AddPlayCount(GameMode m)
    {
        playCount ++;
        var i = (int)m;
        playCounts [i]++;
        SaveGameData ();
    }

    public int PlayCountOf(GameMode m)
    {
        var i = (int)m;
        return playCounts [i];
    }

    public int CoinCount
    {
        // Negative input clamps to 0, e.g. setting -500 stores 0.
        set { coinCount.Value = Mathf.Max(0, value); }
        get { return coinCount.Value; }
    }

    public int CurrentCharacter
    {
        set { currentCharacter.Value = Mathf.Max(0, value); }
        get { return currentCharacter.Value; }
    }

    /// <summary>
    /// Ownership is a string with one character per index, where anything but '0' means owned, and
    /// index 0 is always owned. For example, "0101" owns 0, 1 and 3, and indexes past the end of
    /// the string are not owned.
    /// </summary>
    public bool HasCharacter(int index)
    {
        if (index == 0)
            return true;

        var s = myCharacterList.Value;
        if (index >= 0 && index < s.Length)
            return s [index] != '0';

        return false;
    }

    /// <summary>
    /// Indexes outside 0..1000 are ignored. An unchanged state returns early, skipping both the
    /// write and the achievement update.
    /// </summary>
    public void SetHasCharacter(int index, bool v)
    {
        if (index < 0 || index > 1000)
            return;

        if (HasCharacter (index) == v)
            return;

        string s = myCharacterList.Value;
        if (s.Length <= index)
        {
            // Pads with '0' so the index fits: "01" with index 4 becomes "01000", and the next
            // line turns it into "01001".
            s += new string ('0', index - s.Length + 1);
        }
        s = s.Substring (0, index) + (v ? '1' : '0') + s.Substring (index + 1);
        myCharacterList.Value = s;

        // Lets Game Center re-check achievements such as the owned-character count.
        GameCenter.Instance.UpdateAchievements ();
    }

    public int GetNumCharactersOwn()
    {
        // Counts indexes 0..n-1, where n is the number of character textures; index 0 always
        // counts.
        int n = GameResources.Instance != null ? GameResources.Instance.NumCharacters : 1000;
        int c = 0;
        for (int i = 0; i < n; i++)
        {
            if (HasCharacter (i))
                c++;
        }
        return c;
    }

    /// <summary>
    /// Keys are "PlayCount" plus the mode's enum name; absent keys load as 0.
    /// </summary>
    protected override void LoadGameData()
    {
        base.LoadGameData ();

        for (int i = 0; i < (int)GameMode.ModeCount; i++)
        {
            var m = (GameMode)i;
            playCounts [i] = PlayerPrefs.GetInt ("PlayCount" + m.ToString(), 0);
        }
    }

    protected override void SaveGameData()
    {
        for (int i = 0; i < (int)GameMode.ModeCount; i++)
        {
            var m = (GameMode)i;
            PlayerPrefs.SetInt ("PlayCount" + m.ToString(), playCounts[i]);
        }

        base.SaveGameData ();
    }

    /// <summary>
    /// Called from OnDisable; writes achievements first, then play counts and base data.
    /// </summary>
    public void Save()
    {
        achievements.SaveData ();
        SaveGameData ();

    }

    public override void OnGameCenterConnected()
    {
        base.OnGameCenterConnected ();
    }

    public bool AudioEnabled
    {
        set { audioEnabled.Value = value ? 1 : 0; }
        get { return audioEnabled.Value != 0; }
    }

    /// <summary>
    /// Creates each mode's wrapper on first use, with key "BestScore_" plus the mode name, and
    /// caches it.
    /// </summary>
    PlayerPrefInt BestScorePref(GameMode gameMode)
    {
        PlayerPrefInt retVal = null;
        bestScores.TryGetValue (gameMode, out retVal);
        if (retVal == null)
        {
            retVal = new PlayerPrefInt ("BestScore_" + gameMode, 0);
            bestScores [gameMode] = retVal;
        }
        return retVal;
    }

    public int BestScore(GameMode gameMode)
    {
        return BestScorePref (gameMode).Value;
    }

    /// <summary>
    /// f receives the stored best and returns the new one; the wrapper writes only if the value
    /// changed.
    /// </summary>
    public void SetBestScore(GameMode gameMode, Func<int, int> f)
    {
        var pref = BestScorePref (gameMode);
        pref.Value = f (pref.Value);
    }

    public void OnGameOver(GameResult result)
    {
        var pref = BestScorePref (result.gameMode);
        // Captured before the update so both values can be shown: with a stored 12000 and a run of
        // 15000, BestScore becomes 15000 and PrevBestScore stays 12000, while a run of 9000 leaves
        // both at 12000.
        int prevBestScore = pref.Value;
        pref.Value = Mathf.Max (prevBestScore, result.Score);
        lastGameResult = new LastGameResult{ Result = result, BestScore = BestScore (result.gameMode), PrevBestScore = prevBestScore};

        achievements.OnGameOver (result);
    }
}
