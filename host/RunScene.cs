// What a run on a map needs in the "Room" scene: the course of each map, the HUD and the end screens,
// and the player prefabs.
using UnityEngine;

namespace Host
{
    public static class RunScene
    {
        /// <summary>Builds the run's objects under mainGame (shown by GameController in a run) and map.</summary>
        public static void Build(GameObject mainGame, GameObject map)
        {
        }
    }
}
