namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Status code for Quests.Accept operation.
    /// </summary>
    public enum QuestAcceptStatus
    {
        /// <summary>
        /// Indicates that the Quest was successfully accepted.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Indicates that a bad input was supplied to the Accept
        /// operation by the developer.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// Indicates an internal error occured when trying to accept
        /// the quest.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// Indicates that the player is not authorized to accept the quest.
        /// This would be the case if they player is not authenticated.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// Indicates that the operation timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// Indicates that this quest is no longer available
        /// for the user to accept.
        /// </summary>
        QuestNoLongerAvailable = 5,

        /// <summary>
        /// Indicates that the quest is not yet available for a player to accept.
        /// </summary>
        QuestNotStarted = 6
    }
}
