/*
 * Keeps running totals of score, pages, coins and magnet items, plus the number of owned
 * characters, and reports each achievement in a fixed table to Game Center once, at 100% progress,
 * when its goal is met. The constructor fills the table by GameCenterId and then restores the
 * totals and completion flags from PlayerPrefs under the "GCAchieve_" prefix. OnGameOver adds a
 * finished run to the totals and checks single-game score goals against that run. It then calls
 * Update, which refreshes the character count and checks every cumulative goal. Nothing is written
 * back until Save is called, so totals and flags gained since the last Save live only in memory.
 */
using System;
using UnityEngine;

class GameCenterAchievements
{
    static readonly string prefsPrefix = "GCAchieve_";

    /// <summary>
    /// One achievement: the id it reports, the mode a single-game score goal must be reached in,
    /// the counter it is measured by, the threshold, and whether it has already been reported.
    /// </summary>
    struct Entry
    {
        public GameCenterId id;
        public GameMode gameMode;
        public ValueType valueType;
        public int goal;
        public bool completed;

        public static Entry Create(GameCenterId id, GameMode gameMode, ValueType valueType, int goal)
        {
            return new Entry{ id = id, gameMode = gameMode, valueType = valueType, goal = goal };
        }
    }
    /// <summary>
    /// Selects the counter an entry is compared against. Score is judged per game from a
    /// GameResult; the others are judged against the running totals held in this class.
    /// </summary>
    enum ValueType : int
    {
        Score = 0,
        AccScore = 1,
        AccPage = 2,
        AccCoin = 3,
        AccMagnet = 4,
        NumCharacters = 5
    }

    /// <summary>
    /// Slot i holds the entry whose id casts to i, so the array length equals GameCenterId.Count.
    /// </summary>
    Entry[] entries;

    /// <summary>
    /// Running totals summed over every finished game in any mode; they persist through Load and
    /// Save.
    /// </summary>
    int accScores;
    int accPages;
    int accCoins;
    int accMagnets;
    /// <summary>
    /// Copied from GameData on each Update rather than accumulated.
    /// </summary>
    int numCharacters;

    public GameCenterAchievements()
    {
        // Slots that no Add call fills keep a default Entry.
        entries = new Entry[(int)GameCenterId.Count];

        // Accumulative Points
        Add(Entry.Create(GameCenterId.achievement_accumulated_point_easy_mode,
            GameMode.EasyMode, ValueType.AccScore, 100000));
        Add(Entry.Create(GameCenterId.achievement_accumulated_point_normal_mode,
            GameMode.NormalMode, ValueType.AccScore, 200000));
        Add(Entry.Create(GameCenterId.achievement_accumulated_point_hard_mode,
            GameMode.HardMode, ValueType.AccScore, 300000));

        // Accumulative Page
        Add(Entry.Create(GameCenterId.achievement_accumulated_page_easy_mode,
            GameMode.EasyMode, ValueType.AccPage, 100));
        Add(Entry.Create(GameCenterId.achievement_accumulated_page_normal_mode,
            GameMode.NormalMode, ValueType.AccPage, 250));
        Add(Entry.Create(GameCenterId.achievement_accumulated_page_hard_mode,
            GameMode.HardMode, ValueType.AccPage, 500));
        // Accumulated coin
        Add(Entry.Create(GameCenterId.achievement_accumulated_coin_easy_mode,
            GameMode.EasyMode, ValueType.AccCoin, 3000));
        Add(Entry.Create(GameCenterId.achievement_accumulated_coin_normal_mode,
            GameMode.NormalMode, ValueType.AccCoin, 5000));
        Add(Entry.Create(GameCenterId.achievement_accumulated_coin_hard_mode,
            GameMode.HardMode, ValueType.AccCoin, 10000));

        // Point at on Game
        Add(Entry.Create(GameCenterId.achievement_point_at_one_game__beginner_easy_mode,
            GameMode.EasyMode, ValueType.Score, 5000));
        Add(Entry.Create(GameCenterId.achievement_point_at_one_game__beginner_normal_mode,
            GameMode.NormalMode, ValueType.Score, 8000));
        Add(Entry.Create(GameCenterId.achievement_point_at_one_game__beginner_hard_mode,
            GameMode.HardMode, ValueType.Score, 12000));
        Add(Entry.Create(GameCenterId.achievement_point_at_one_game__advanced_easy_mode,
            GameMode.EasyMode, ValueType.Score, 25000));
        Add(Entry.Create(GameCenterId.achievement_point_at_one_game__advanced_normal_mode,
            GameMode.NormalMode, ValueType.Score, 35000));
        Add(Entry.Create(GameCenterId.achievement_point_at_one_game__advanced_hard_mode,
            GameMode.HardMode, ValueType.Score, 50000));

        // Magnet
        Add(Entry.Create(GameCenterId.achievement_accumulated_magnet_easy_mode,
            GameMode.EasyMode, ValueType.AccMagnet, 20));
        // All three magnet entries share the goal 20, and the cumulative check ignores mode, so
        // they complete together once 20 magnets have been collected in total.
        Add(Entry.Create(GameCenterId.achievement_accumulated_magnet_normal_mode,
            GameMode.NormalMode, ValueType.AccMagnet, 20));
        Add(Entry.Create(GameCenterId.achievement_accumulated_magnet_hard_mode,
            GameMode.HardMode, ValueType.AccMagnet, 20));

        // Charaters
        Add(Entry.Create(GameCenterId.achievement_character_you_own__beginner,
            GameMode.None, ValueType.NumCharacters, 5));
        // Character entries carry GameMode.None; their check never reads the mode.
        Add(Entry.Create(GameCenterId.achievement_character_you_own__adcanced,
            GameMode.None, ValueType.NumCharacters, 15));

        // Load must run after the table is filled, because it restores completed flags into the
        // entries already placed by index.
        Load();
    }

    /// <summary>
    /// Placement by id means a second entry with the same id replaces the first, and an id at or
    /// above Count throws IndexOutOfRangeException.
    /// </summary>
    void Add(Entry entry)
    {
        entries[(int)entry.id] = entry;
    }

    /// <summary>
    /// Missing keys read as 0, so a fresh install starts with zero totals and no completed
    /// achievements. Flag keys are the prefix plus the enum member name, e.g.
    /// "GCAchieve_achievement_accumulated_page_easy_mode".
    /// </summary>
    void Load()
    {
        accScores = PlayerPrefs.GetInt(prefsPrefix + "accScores", 0);
        accPages = PlayerPrefs.GetInt(prefsPrefix + "accPages", 0);
        accCoins = PlayerPrefs.GetInt(prefsPrefix + "accCoins", 0);
        accMagnets = PlayerPrefs.GetInt(prefsPrefix + "accMagnets", 0);

        numCharacters = PlayerPrefs.GetInt(prefsPrefix + "numCharacters", 0);

        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i].id != GameCenterId.None)
            {
                // Any nonzero stored value counts as completed; Save writes 1 or 0.
                entries[i].completed = PlayerPrefs.GetInt (prefsPrefix + entries[i].id, 0) != 0;
            }
        }
    }

    /// <summary>
    /// Writes the five counters and one flag per entry with a real id. Call it after OnGameOver or
    /// Update if progress must survive a restart.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt (prefsPrefix + "accScores", accScores);
        PlayerPrefs.SetInt (prefsPrefix + "accPages", accPages);
        PlayerPrefs.SetInt (prefsPrefix + "accCoins", accCoins);
        PlayerPrefs.SetInt (prefsPrefix + "accMagnets", accMagnets);

        PlayerPrefs.SetInt (prefsPrefix + "numCharacters", numCharacters);

        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i].id != GameCenterId.None)
            {
                PlayerPrefs.SetInt (prefsPrefix + entries[i].id, entries[i].completed ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Totals are raised before Update runs, so a run that takes accCoins from 2900 to 3100
    /// completes the 3000-coin easy entry within this same call.
    /// </summary>
    public void OnGameOver(GameResult result)
    {
        accScores += result.Score;
        accPages += result.NumPages;
        accCoins += result.CoinCount;
        accMagnets += result.ItemCount (ItemType.MagnetItem);

        // Only Score entries can pass here. For example, a NormalMode run scoring 9000 completes
        // the 8000 beginner normal goal, but not the 35000 advanced normal goal or the 12000
        // beginner hard goal.
        CheckCompleted ((entry) => CheckCompletedByGameResult (entry, result));

        Update ();
    }

    /// <summary>
    /// Public so callers can re-evaluate after something outside a game changes, such as owning a
    /// new character.
    /// </summary>
    public void Update()
    {
        numCharacters = GameData.Instance.GetNumCharactersOwn ();

        // Passes the CheckCompleted(Entry) overload as the predicate, which tests the cumulative
        // counters.
        CheckCompleted (CheckCompleted);
    }

    /// <summary>
    /// Runs the predicate over every entry that has a real id and is not yet completed. The flag is
    /// set before OnCompleted, so each achievement is reported at most once from a given loaded
    /// state.
    /// </summary>
    void CheckCompleted( Func<Entry, bool> isCompleted )
    {
        for (int i = 0; i < entries.Length; i++)
        {
            if (entries[i].id != GameCenterId.None )
            {
                if (! entries[i].completed)
                {
                    if (isCompleted (entries[i]))
                    {
                        entries [i].completed = true;
                        OnCompleted (entries [i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the shared totals without looking at gameMode, so 200000 accumulated points from
    /// any mix of modes meets both the 100000 easy and the 200000 normal goal. Score entries fall
    /// to default and return false here.
    /// </summary>
    bool CheckCompleted(Entry entry)
    {
        switch (entry.valueType)
        {
            case ValueType.AccScore :
                return accScores >= entry.goal;
            case ValueType.AccPage :
                return accPages >= entry.goal;
            case ValueType.AccCoin :
                return accCoins >= entry.goal;
            case ValueType.AccMagnet :
                return accMagnets >= entry.goal;
            case ValueType.NumCharacters :
                return numCharacters >= entry.goal;
            default :
                return false;
        }
    }

    /// <summary>
    /// Handles only Score entries: the run must be in the entry's own mode and reach the goal
    /// within that single game.
    /// </summary>
    bool CheckCompletedByGameResult(Entry entry, GameResult result)
    {
        switch (entry.valueType)
        {
            case ValueType.Score :
                return result.gameMode == entry.gameMode && result.Score >= entry.goal;
            default :
                return false;
        }
    }

    /// <summary>
    /// The report name comes from GameCenterIds.Name, which yields an empty string when the id has
    /// no matching constant.
    /// </summary>
    void OnCompleted(Entry entry )
    {
        GameCenter.Instance.ReportProgress (GameCenterIds.Name(entry.id), 100.0f);
    }


}
