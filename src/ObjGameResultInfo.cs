using UnityEngine;

/// <summary>
/// Result of a run at its end: score, coins rewarded, stars, the game timer in seconds and the mode.
/// </summary>
public class ObjGameResultInfo
{
    public int mScore = 0;
    public int mReward = 0;
    public int mStar = 0;
    public float mTimeSecond = 0f;
    public GameModeEnum mMode = GameModeEnum.None;
}
