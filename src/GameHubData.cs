using UnityEngine;

/// <summary>
/// Shared enums of the menu hub: which kind of object a list screen shows, and which mode page the
/// mode hub has open.
/// </summary>
public class GameHubData
{
    /// <summary>
    /// Character is 0, so an unset field reads Character.
    /// </summary>
    public enum ObjectType
    {
        Character,
        Skin,
        leaderboard,
    }

    /// <summary>
    /// None is the plain hub with no mode page open.
    /// </summary>
    public enum GameMode
    {
        None,
        TimeAttack,
        HighScore,
        Copycat,
    }
}
