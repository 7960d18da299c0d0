/*
 * Defines the identifiers and the platform contract for leaderboards and achievements. GCIds and
 * GPGSIds hold string ids under the same 23 member names, and GameCenterId gives those names
 * integer values. The GameDataStructures types describe achievement kinds and their rewards.
 * GameCenterImpl is the interface a platform implementation fills: start and destroy it, log in
 * and out, report scores and progress by string id, open the leaderboard and achievement screens,
 * share, and rate.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


/// <summary>
/// Three ids per mode-suffixed kind (easy, normal, hard) and two for owned characters; member names
/// are kept identical to GPGSIds and GameCenterId.
/// </summary>
public static class GCIds {
    public const string leaderboard_best_score_easy = "Best_Score_Easy_Mode";
    public const string leaderboard_best_score_normal = "Best_Score_Normal_Mode";
    public const string leaderboard_best_score_hard = "Best_Score_Hard_Mode";
    public const string achievement_accumulated_point_easy_mode = "Accumulated_Point_Easy_mode";
    public const string achievement_accumulated_point_normal_mode = "Accumulated_Point_Normal_mode";
    public const string achievement_accumulated_point_hard_mode = "Accumulated_Point_Hard_mode";
    public const string achievement_accumulated_page_easy_mode = "Accumulated_Page_Easy_mode";
    public const string achievement_accumulated_page_normal_mode = "Accumulated_Page_Normal_mode";
    public const string achievement_accumulated_page_hard_mode = "Accumulated_Page_Hard_mode";
    public const string achievement_accumulated_coin_easy_mode = "Accumulated_Coin_Easy_mode";
    public const string achievement_accumulated_coin_normal_mode = "Accumulated_Coin_Normal_mode";
    public const string achievement_accumulated_coin_hard_mode = "Accumulated_Coin_Hard_mode";
    public const string achievement_point_at_one_game__beginner_easy_mode = "Point_at_one_game_Beginner_Easy_mode";
    public const string achievement_point_at_one_game__beginner_normal_mode = "Point_at_one_game_Beginner_Normal_mode";
    public const string achievement_point_at_one_game__beginner_hard_mode = "Point_at_one_game_Beginner_Hard_mode";
    public const string achievement_point_at_one_game__advanced_easy_mode = "Point_at_one_game_Advanced_Easy_mode";
    public const string achievement_point_at_one_game__advanced_normal_mode = "Point_at_one_game_Advanced_Normal_mode";
    public const string achievement_point_at_one_game__advanced_hard_mode = "Point_at_one_game_Advanced_Hard_mode";
    public const string achievement_accumulated_magnet_easy_mode = "Accumulated_Magnet_Easy_mode";
    public const string achievement_accumulated_magnet_normal_mode = "Accumulated_Magnet_Normal_mode";
    public const string achievement_accumulated_magnet_hard_mode = "Accumulated_Magnet_Hard_mode";
    public const string achievement_character_you_own__beginner = "Character_you_own_Beginner";
    public const string achievement_character_you_own__adcanced = "Character_you_own_Adcanced";
}

/// <summary>
/// Same 23 names as GCIds in a different order; each constant is reached by name, so declaration
/// order carries no meaning here.
/// </summary>
public static class GPGSIds
{
    public const string achievement_point_at_one_game__beginner_hard_mode = "GPGS_ID_PLACEHOLDER_11";
    public const string achievement_point_at_one_game__beginner_normal_mode = "GPGS_ID_PLACEHOLDER_10";
    public const string achievement_accumulated_point_normal_mode = "GPGS_ID_PLACEHOLDER_01";
    public const string achievement_accumulated_magnet_hard_mode = "GPGS_ID_PLACEHOLDER_17";
    public const string achievement_point_at_one_game__advanced_hard_mode = "GPGS_ID_PLACEHOLDER_14";
    public const string achievement_accumulated_coin_hard_mode = "GPGS_ID_PLACEHOLDER_08";
    public const string achievement_accumulated_point_easy_mode = "GPGS_ID_PLACEHOLDER_00";
    public const string leaderboard_best_score_normal = "GPGS_ID_PLACEHOLDER_21";
    public const string leaderboard_best_score_easy = "GPGS_ID_PLACEHOLDER_20";
    public const string achievement_accumulated_page_normal_mode = "GPGS_ID_PLACEHOLDER_04";
    public const string achievement_accumulated_coin_normal_mode = "GPGS_ID_PLACEHOLDER_07";
    public const string achievement_accumulated_magnet_normal_mode = "GPGS_ID_PLACEHOLDER_16";
    public const string achievement_accumulated_page_easy_mode = "GPGS_ID_PLACEHOLDER_03";
    public const string achievement_character_you_own__adcanced = "GPGS_ID_PLACEHOLDER_19";
    public const string achievement_point_at_one_game__beginner_easy_mode = "GPGS_ID_PLACEHOLDER_09";
    public const string achievement_character_you_own__beginner = "GPGS_ID_PLACEHOLDER_18";
    public const string leaderboard_best_score_hard = "GPGS_ID_PLACEHOLDER_22";
    public const string achievement_accumulated_magnet_easy_mode = "GPGS_ID_PLACEHOLDER_15";
    public const string achievement_point_at_one_game__advanced_normal_mode = "GPGS_ID_PLACEHOLDER_13";
    public const string achievement_accumulated_point_hard_mode = "GPGS_ID_PLACEHOLDER_02";
    public const string achievement_point_at_one_game__advanced_easy_mode = "GPGS_ID_PLACEHOLDER_12";
    public const string achievement_accumulated_page_hard_mode = "GPGS_ID_PLACEHOLDER_05";
    public const string achievement_accumulated_coin_easy_mode = "GPGS_ID_PLACEHOLDER_06";
}

/// <summary>
/// Values are positional: None is 0, and the hard, normal and easy leaderboards are 1, 2 and 3.
/// Inserting a member shifts every later value.
/// </summary>
public enum GameCenterId {
    None,
    leaderboard_best_score_hard,
    leaderboard_best_score_normal,
    leaderboard_best_score_easy,
    achievement_accumulated_point_easy_mode,
    achievement_accumulated_point_normal_mode,
    achievement_accumulated_point_hard_mode,
    achievement_accumulated_page_easy_mode,
    achievement_accumulated_page_normal_mode,
    achievement_accumulated_page_hard_mode,
    achievement_accumulated_coin_easy_mode,
    achievement_accumulated_coin_normal_mode,
    achievement_accumulated_coin_hard_mode,
    achievement_point_at_one_game__beginner_easy_mode,
    achievement_point_at_one_game__beginner_normal_mode,
    achievement_point_at_one_game__beginner_hard_mode,
    achievement_point_at_one_game__advanced_easy_mode,
    achievement_point_at_one_game__advanced_normal_mode,
    achievement_point_at_one_game__advanced_hard_mode,
    achievement_accumulated_magnet_easy_mode,
    achievement_accumulated_magnet_normal_mode,
    achievement_accumulated_magnet_hard_mode,
    achievement_character_you_own__beginner,
    achievement_character_you_own__adcanced,
    /// <summary>
    /// Follows None and the 23 ids, so Count is 24, enough to size an array indexed by this enum.
    /// </summary>
    Count
}

namespace GameDataStructures
{
    /// <summary>
    /// Kinds come in groups: totals across games, amounts within one game, accumulated item
    /// pickups, and two counts of completed achievements and owned characters. Their values run 0
    /// to 10 in declaration order.
    /// </summary>
    public enum Achievement
    {
        AccScore,
        AccPages,
        AccCoin,

        ScoreForAGame,
        PagesForAGame,
        CoinsForAGame,

        AccNumShields,
        AccNumStarItems,
        AccNumMagnets,

        NumCompletedAchievements,
        NumOwnCharacters,
    }

    /// <summary>
    /// The value IAchievementInfos.Reward returns for one goal: a character id and a coin amount.
    /// </summary>
    public struct AchievementReward
    {
        public int characterId;
        public int coin;
    }
}

public interface GameCenterImpl  {
    void Start();
    void Destroy();

    void Login();
    /// <summary>
    /// Logout returns a bool, while Login returns nothing; connection state is read through
    /// IsConnected and IsConnecting.
    /// </summary>
    bool Logout();

    bool IsConnected { get; }
    bool IsConnecting { get; }

    /// <summary>
    /// Sends a long score to one leaderboard, named by string id such as a GCIds or GPGSIds
    /// leaderboard constant.
    /// </summary>
    void ReportScore(long score, string leaderboardID);
    /// <summary>
    /// Progress is a float here, but the GooglePlayGames ReportProgress delegate takes a double, so
    /// passing it on widens float to double.
    /// </summary>
    void ReportProgress(string id, float progress);
    void ShowLeaderboardUI(string id);
    void ShowAchievementsUI();

    /// <summary>
    /// Takes an image file path and a message; GetImageSaveDir names a directory where such an
    /// image can be written first.
    /// </summary>
    void OnShareBtn(string filePath, string msg);
    string GetImageSaveDir();

    void OnRateBtn();
}
