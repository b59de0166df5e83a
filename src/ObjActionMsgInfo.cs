using UnityEngine;

/// <summary>
/// One air action or roll as GameDataManager posts it: a start message (mIsComplete false) and a
/// completion message with the same indexes. The challenge screens mark the entries they matched.
/// </summary>
public class ObjActionMsgInfo
{
    public bool mIsComplete = false;

    //roll: direction and index of the roll in the run, -1 for a special action
    public RollDirection mRollDir = RollDirection.None;
    public int mRollIndex = -1;

    //special action: which one and its index in the run, -1 for a roll
    public InAirActionEnum mSpecAction = InAirActionEnum.None;
    public int mSpecActionIndex = -1;

    //name shown on screen
    public string mMsgName = string.Empty;
    //name compared between the replay and the respond run
    public string mActionName = string.Empty;

    //true when this roll repeats the one before in the same direction
    public bool mSameMsg = false;

    //respond matching: this action matched one of the other run / was already looked at
    public bool mHitReplayAction = false;
    public bool mHitTest = false;
}
