using UnityEngine;

/// <summary>
/// On a rail's collider: the rail's path mover, which MoveHit hands to the player with the hit.
/// </summary>
public class RailView : MonoBehaviour
{
    public SWS.splineMove mMove;
}
