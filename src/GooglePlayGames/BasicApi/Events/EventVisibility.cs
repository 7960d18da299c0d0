namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The visibilty setting for an event.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is visible to the player.    
        /// </summary>
        Revealed = 2,

        /// <summary>
        /// Event is hidden from the player.
        /// </summary>
        Hidden = 1,
    }
}
