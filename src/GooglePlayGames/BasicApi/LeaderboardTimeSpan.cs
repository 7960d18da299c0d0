namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The period to show when using an external leaderboard UI
    /// (<see cref="IPlayGamesClient.ShowLeaderboardUI"/>).
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Show only scores reported "today" (calendar day in the
        /// console's configured timezone).
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Show only scores reported this week (last 7 calendar days
        /// in the console's configured timezone).
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// Show all scores of all time.
        /// </summary>
        AllTime = 3
    }
}
