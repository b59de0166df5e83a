/// <summary>
/// One of the top rows of a leaderboard, the type of RankManager's top-player lists (nothing
/// fills them).
/// </summary>
public class TopRankData
{
}
