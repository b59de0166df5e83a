using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where the returned leaderboard starts.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Player centered in the returned leaderboard.
        /// </summary>
        PlayerCentered = 2,

        /// <summary>
        /// Top scores in the returned leaderboard.
        /// </summary>
        TopScores = 1,
    }

    /// <summary>
    /// Leaderboard collections for use in loading leaderboard data.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Public leaderboards.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Social leaderboards.
        /// </summary>
        Social = 2,
    }

    /// <summary>
    /// Leaderboard time span for requesting different leaderboard sortings.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Daily leaderboard scores.
        /// </summary>
        Daily = 1,

        /// <summary>
        /// Weekly leaderboard scores.
        /// </summary>
        Weekly = 2,

        /// <summary>
        /// All time leaderboard scores.
        /// </summary>
        AllTime = 3,
    }

    /// <summary>
    /// Video capture quality level for specifying the quality of captured video.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown quality level video.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// SD quality video.
        /// </summary>
        SD = 0,

        /// <summary>
        /// HD quality video.
        /// </summary>
        HD = 1,

        /// <summary>
        /// Extra HD qualty video.
        /// </summary>
        XHD = 2,

        /// <summary>
        /// Full HD quality video.
        /// </summary>
        FullHD = 3
    }

    /// <summary>
    /// Video capture mode specifying what type of video to capture.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown capture mode.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Video is captured from a file on disk.
        /// </summary>
        File = 0,

        /// <summary>
        /// Video is streamed directly from the device.
        /// </summary>
        Stream = 1,
    }

    /// <summary>
    /// Video capture overlay state.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Unknown state
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Overlay is shown.
        /// </summary>
        Shown = 1,

        /// <summary>
        /// Capture has started.
        /// </summary>
        Started = 2,

        /// <summary>
        /// Capture has stopped.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// Overlay has been dismissed.
        /// </summary>
        Dismissed = 4,
    }
}
