using UnityEngine;

/// <summary>
/// One of the top rows of a leaderboard (ranks 1 to TOP_COUNT), kept by RankManager per mode.
/// </summary>
public class TopRankData
{
    public const int TOP_COUNT = 3;

    public string mUid;
    public string mName;
    public int mRank;
    public int mLeagueScore;
}
