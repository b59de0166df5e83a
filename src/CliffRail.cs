using UnityEngine;

/// <summary>
/// On the path mover of a cliff rail: the side the player drops to at the rail's end.
/// </summary>
public class CliffRail : MonoBehaviour
{
    public bool mDropToLeft = false;
}
