namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Outcome of initializing the Nearby client.
    /// </summary>
    public enum InitializationStatus
    {
        /// <summary>
        /// Only Success is 0, so checking for Success rules out both other outcomes.
        /// </summary>
        Success = 0,
        VersionUpdateRequired = 1,
        InternalError = 2,
    }
}
