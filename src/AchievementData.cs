/*
 * Plain data holder for one achievement's id, value and status byte.
 */
using UnityEngine;

public class AchievementData
{
    public int mAchId;
    public int mAchValue;
    public byte mAchStatus;
    public AchievementData()
    { }
}
