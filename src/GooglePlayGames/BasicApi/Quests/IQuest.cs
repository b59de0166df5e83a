namespace GooglePlayGames.BasicApi.Quests
{
    /// <summary>
    /// Status code for Quests.ClaimMilestone operation.
    /// </summary>
    public enum QuestClaimMilestoneStatus
    {
        /// <summary>
        /// Indicates that the milestone was successfully claimed.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Indicates that a bad input was supplied to the ClaimMilestone
        /// operation by the developer.
        /// </summary>
        BadInput = 1,

        /// <summary>
        /// Indicates an internal error occured when trying to claim
        /// the milestone.
        /// </summary>
        InternalError = 2,

        /// <summary>
        /// Indicates that the player is not authorized to claim the milestone.
        /// </summary>
        NotAuthorized = 3,

        /// <summary>
        /// Indicates that the operation timed out.
        /// </summary>
        Timeout = 4,

        /// <summary>
        /// Indicates that the milestone has already been claimed.
        /// </summary>
        MilestoneAlreadyClaimed = 5,

        /// <summary>
        /// Indicates that claiming the milestone failed.
        /// </summary>
        MilestoneClaimFailed = 6,
    }

    /// <summary>
    /// Values for <c>IQuest.State</c>.
    /// </summary>
    public enum QuestState
    {
        /// <summary>
        /// Indicates that the quest is upcoming.
        /// </summary>
        Upcoming = 1,

        /// <summary>
        /// Indicates that the quest is open, but not accepted.
        /// </summary>
        Open = 2,

        /// <summary>
        /// Indicates that the quest has been accepted.
        /// </summary>
        Accepted = 3,

        /// <summary>
        /// Indicates that the quest has been completed.
        /// </summary>
        Completed = 4,

        /// <summary>
        /// Indicates that the quest has expired.
        /// </summary>
        Expired = 5,

        /// <summary>
        /// Indicates that the quest has failed.
        /// </summary>
        Failed = 6,
    }

    /// <summary>
    /// Values for <c>IQuestMilestone.State</c>.
    /// </summary>
    public enum MilestoneState
    {
        /// <summary>
        /// Indicates that the milestone has not started,
        /// i.e. the player has not accepted the parent quest.
        /// </summary>
        NotStarted = 1,

        /// <summary>
        /// Indicates that the milestone has not been completed.
        /// </summary>
        NotCompleted = 2,

        /// <summary>
        /// Indicates that the milestone has been completed,
        /// but not claimed.
        /// </summary>
        CompletedNotClaimed = 3,

        /// <summary>
        /// Indicates that the milestone has been claimed.
        /// </summary>
        Claimed = 4,
    }
}
