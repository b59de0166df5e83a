namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Callback for performing conflict resolution.
    /// </summary>
    /// <param name="resolver">A object implementing <see cref="IConflictResolver"/>.</param>
    /// <param name="original">The original snapshot meta data.</param>
    /// <param name="originalData">The original snapshot data.</param>
    /// <param name="unmerged">The version of the snapshot attempted to be written.</param>
    /// <param name="unmergedData">Unmerged data.</param>
    public delegate void ConflictCallback(IConflictResolver resolver,
        ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged,
        byte[] unmergedData);

    /// <summary>
    /// Used by the developer to perform automated conflict resolution.
    /// </summary>
    public interface IConflictResolver
    {
        /// <summary>
        /// Choosed the chosen snapshot meta data to use after conflict resolution.
        /// </summary>
        /// <param name="chosenMetadata">Chosen meta data from conflict resolution.</param>
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    /// <summary>
    /// Strategy choices for automated conflict resolution.
    /// </summary>
    public enum ConflictResolutionStrategy
    {
        /// <summary>
        /// Choose the version of the metatdata with the longest
        /// amount of playtime. In the event that the Playtime
        /// metadata is not available, choose the version
        /// with the latest commit timestamp.
        /// </summary>
        UseLongestPlaytime = 0,

        /// <summary>
        /// Choose the original version of the metadata.
        /// </summary>
        UseOriginal = 1,

        /// <summary>
        /// Choose the version of the metatadata that was attempted to be
        /// committed during the conflict.
        /// </summary>
        UseUnmerged = 2,
    }
}
