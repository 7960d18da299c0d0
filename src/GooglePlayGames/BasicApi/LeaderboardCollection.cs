namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which leaderboard collection to show.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Show the public leaderboard.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Show the social (i.e. friends only) leaderboard.
        /// </summary>
        Social = 2
    }
}
