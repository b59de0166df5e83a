using UnityEngine;

/// <summary>
/// A jump ramp, on a collider tagged Slop. Its transform marks the ramp's lip: a jump within
/// mPerfectDis of it is Perfect, one before it Early, one after it Late.
/// </summary>
public class Slop : MonoBehaviour
{
    //upward speed of a perfect jump from this ramp
    public float mJumpSpeed = 12f;
    //half length of the perfect window around the lip
    public float mPerfectDis = 2f;
}
