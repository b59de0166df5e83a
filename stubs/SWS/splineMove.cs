// Stand-in for Simple Waypoint System's SWS.splineMove: the rail's path mover that MoveHit looks up on a rail.
// The player rides a rail along the rail's own collider, so the mover holds only the flag MoveHit sets.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        // True: travel from the current position to the path's start; MoveHit turns it off.
        public bool moveToPath = false;
    }
}
