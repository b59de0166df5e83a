using UnityEngine;

/// <summary>
/// Shared table values.
/// </summary>
public class ClientTable
{
    /// <summary>
    /// Equip types of Player_Equip and of the player's ski type: single skis (ids 1 to 8) and
    /// double boards (ids 11 to 18). Plain ints, because the equip screen keeps its type as an int.
    /// </summary>
    public class Eequipment
    {
        public const int Skates = 1;
        public const int SkateboardEquipment = 2;
    }
}
