using UnityEngine;

/// <summary>
/// Fixed game settings and debug switches.
/// </summary>
public class Constants
{
    //laser pointer: how far the laser reaches and where the reticle rests when nothing is hit
    public const float LASER_MAX_DIS = 20f;
    public const float LASER_DEFAULT_DIS = 2.5f;

    //start the run as soon as the level is loaded, otherwise the start screen waits for the player
    public const bool LEV_AUTO_START = false;

    //debug switches
    public const bool DEBUG_SPEED_ENABLE = false;
    public const bool DEBUG_JUMP = false;
    public const bool DEBUG_FPS_ENABLE = false;
    public const bool DEBUG_REPLAY = false;

    //seconds between refreshes of the player list and the challenge board list
    public const float M_UI_DATA_PLAYER_LIST_REFERSH = 10f;
    public const float M_UI_DATA_BOARD_LIST_REFERSH = 10f;

    //build date shown in the settings screen
    public const string VERSION_CODE = "2017-06-01";
}
