using UnityEngine;

/// <summary>
/// A respawn point: its position and the Y rotation the player takes there.
/// </summary>
public class ObjRebornInfo
{
    public Vector3 mRebornPos = Vector3.zero;
    public float mRerornRotationY = 0f;
}
