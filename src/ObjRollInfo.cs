using UnityEngine;

/// <summary>
/// Roll state of one jump, kept by GameDataManager.InAirDoRoll: the angles turned since the last
/// full roll and the flags of a full or almost full roll. PlayerController turns the model by the
/// two angles and takes the complete flags back when it reports the roll.
/// </summary>
public class ObjRollInfo
{
    //水平旋转角度 (left/right spin)
    public float mInAirHRollValue = 0f;
    //上下翻转角度 (flip)
    public float mInAirFlipValue = 0f;

    public bool mHRollComplete = false;
    public bool mFlipComplete = false;

    //接近完成, the roll is slowed from here on
    public bool mHRollAlmost = false;
    public bool mFlipAlmost = false;
}
