using UnityEngine;

/// <summary>
/// Energy as the HUD shows it: the fill of the bar inside the current level (0 to 1), the level and
/// its buffs, and the game mode that decides which buff is shown.
/// </summary>
public class ObjEnergyInfo
{
    public GameModeEnum mMode = GameModeEnum.None;
    public float mEnergyBar = 0f;
    public float mEnergyScoreBuff = 0f;
    public float mSpeedAdd = 0f;
    public int mLv = 0;
}
