namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where to load data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read from the cache first, and if the data there is
        /// stale, read from the network.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Only read from the network. Will return an error if
        /// the player is not signed in.
        /// </summary>
        ReadNetworkOnly
    }
}
