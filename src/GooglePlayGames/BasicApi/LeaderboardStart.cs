namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// What type of view to show to start when using an external leaderboard
    /// UI (<see cref="IPlayGamesClient.ShowLeaderboardUI"/>).
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Start showing the top scores.
        /// </summary>
        TopScores = 1,

        /// <summary>
        /// Start showing the scores centered on the player's score.
        /// </summary>
        PlayerCentered = 2
    }
}
