using UnityEngine;

/// <summary>
/// Tags of the scene objects that the player's ray tests and lookups tell apart.
/// </summary>
public class GameObjTag
{
    public const string TAG_PLAYER = "Player";
    public const string TAG_SHADOW = "Shadow";
    public const string TAG_ROAD = "Road";
    public const string TAG_SLOP = "Slop";
    public const string TAG_WALL = "Wall";
    public const string TAG_RAIL = "Rail";
    public const string TAG_CLIFF_RAIL = "CliffRail";
    public const string TAG_ROCK = "Rock";
    public const string TAG_DUCK = "Duck";
    public const string TAG_DUCK_HANDRAIL = "DuckHandrail";
}
