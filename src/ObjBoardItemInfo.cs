/// <summary>
/// One open challenge as the board lists it. The starter sent the first run; the challenger is the
/// account it was sent to. Scores are BOARD letters, 0 to 5.
/// </summary>
public class ObjBoardItemInfo
{
	/// <summary>
	/// The challenge id as a numeric string.
	/// </summary>
	public string mId;
	public string mStarterUid;
	public string mStarterName;
	public string mChallengerUid;
	public string mChallengerName;
	public int mStarterScore;
	public int mChallengerScore;
	/// <summary>
	/// The number of runs sent so far: 1 after the starter's first run.
	/// </summary>
	public int mCounter;
	/// <summary>
	/// True when it is the asking player's turn.
	/// </summary>
	public bool mCanPlay;
	/// <summary>
	/// Who took the last letter, and at which counter; empty and 0 before the first letter.
	/// </summary>
	public string mLastAddScoreUid;
	public int mLastAddScoreCounter;
}
