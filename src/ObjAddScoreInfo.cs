using UnityEngine;

/// <summary>
/// Score of one landing (mAirAction true, with its combo count) or one rail slide (with its time).
/// </summary>
public class ObjAddScoreInfo
{
    public bool mAirAction = false;
    public int mComboCounter = 0;
    public float mOnSliderTime = 0f;
    public int mScore = 0;
}
