/*
 * Gives the zero-based column position of each field in the rows of configuration tables, one
 * group of constants per table, plus the two slots of a stored key/value pair. Each group starts
 * again at 0 and counts up without gaps, so the same number means different fields in different
 * tables. These are const, so their values are copied into calling code at compile time, and
 * renumbering a column means recompiling every user.
 */
using UnityEngine;

public class DataDefine
{
    
    #region 左节点
    //租寄实际数据存放
    public const int Property_Data_Key = 0;
    /// <summary>
    /// Slot 0 of a stored pair is the key and slot 1 its value, so a pair needs at least two
    /// elements.
    /// </summary>
    public const int Property_Data_Value = 1;
    #endregion


    #region 数据表默认顺序
    //玩家基础
    public const int Player_Player_ID = 0;
    /// <summary>
    /// Player rows run from index 0 to 14, so a full row holds 15 fields, and a new column after
    /// Player_Player_Icon would take index 15.
    /// </summary>
    public const int Player_Player_Speed = 1;
    public const int Player_Player_RailSpeed = 2;
    public const int Player_Player_HMoveSpeed = 3;
    public const int Player_Player_Gravity = 4;
    public const int Player_Player_HlerpSpeed = 5;
    public const int Player_Player_HRollSpeed = 6;
    public const int Player_Player_VRollSpeed = 7;
    public const int Player_Player_JumpCoolDwon = 8;     //起跳冷却
    public const int Player_Player_unlockLevel = 9;      //选择等级解锁
    public const int Player_Player_unlockCoin = 10;      //皮肤解锁需要金币
    public const int Player_Player_CaptureCoinDis = 11;  //吸附金币范围
    public const int Player_Player_SkiType = 12;
    public const int Player_Player_SkiObjName = 13;
    public const int Player_Player_Icon = 14;

    //玩家皮肤
    public const int Player_Skin_Player_ID = 0;
    /// <summary>
    /// Index 0 holds the player id and index 1 the skin id, so each skin row carries both, and a
    /// full row spans indices 0 through 8.
    /// </summary>
    public const int Player_Skin_Skin_ID = 1;
    public const int Player_Skin_PlayerName = 2;
    public const int Player_Skin_SkinTexture = 3;
    public const int Player_Skin_ObjName = 4;
    public const int Player_Skin_SkinName = 5;
    public const int Player_Skin_unlockCoin = 6;
    public const int Player_Skin_Description = 7;
    public const int Player_Skin_Icon = 8;



    //能量环
    public const int Score_Energy_lv = 0;
    /// <summary>
    /// Energy rows span indices 0 to 7, with the level at 0 and the three deduction settings last
    /// at 5, 6 and 7.
    /// </summary>
    public const int Score_Energy_point = 1;
    public const int Score_Energy_scoreBuff = 2;
    public const int Score_Energy_speedBuff = 3;
    public const int Score_Energy_keepTime = 4;
    public const int Score_Energy_autodeductRate = 5;
    public const int Score_Energy_autodeduct = 6;
    public const int Score_Energy_crashdeduct = 7;

    //连击能量
    public const int Score_Combo_combo = 0;
    public const int Score_Combo_score = 1;

    //副本倍率
    public const int Score_Rate_score = 0;
    public const int Score_Rate_rate = 1;
    //预设命名
    public const int Score_PreName_flipCounter = 0;
    public const int Score_PreName_flipPrename = 1;
    // Score_RollName
    public const int Score_RollName_Direction = 0;
    public const int Score_RollName_Name = 1;
    public const int Score_RollName_Desc = 2;

    //能量数值等级星级
    public const int Level_ScoreLevel_LevelID = 0;
    /// <summary>
    /// The score-star and time-star tables share one layout: the level ID at 0, three star
    /// thresholds at 1 to 3 in star order, and a coin reward range with its minimum at 4 and
    /// maximum at 5.
    /// </summary>
    public const int Level_ScoreLevel_1StarNeedScore = 1;
    public const int Level_ScoreLevel_2StarNeedScore = 2;
    public const int Level_ScoreLevel_3StarNeedScore = 3;
    public const int Level_ScoreLevel_RewardCoinMin = 4;
    public const int Level_ScoreLevel_RewardCoinMax = 5;

    //时间星级
    public const int Level_SpeedLevel_LevelID = 0;
    public const int Level_SpeedLevel_1StarNeedTime = 1;
    public const int Level_SpeedLevel_2StarNeedTime = 2;
    public const int Level_SpeedLevel_3StarNeedTime = 3;
    public const int Level_SpeedLevel_RewardCoinMin = 4;
    public const int Level_SpeedLevel_RewardCoinMax = 5;

    //地图数据
    public const int Map_TimeAttack_ID = 0;
    /// <summary>
    /// The three map tables share the same four-column layout, so one index reads the same field in
    /// any of them.
    /// </summary>
    public const int Map_TimeAttack_Name = 1;
    public const int Map_TimeAttack_Icon = 2;
    public const int Map_TimeAttack_Map = 3;

    public const int Map_HighScore_ID = 0;
    public const int Map_HighScore_Name = 1;
    public const int Map_HighScore_Icon = 2;
    public const int Map_HighScore_Map = 3;

    public const int Map_CopyCat_ID = 0;
    public const int Map_CopyCat_Name = 1;
    public const int Map_CopyCat_Icon = 2;
    public const int Map_CopyCat_Map = 3;

    //Achievement
    public const int Achievement_Achievement_ID = 0;
    public const int Achievement_Achievement_MapId = 1;
    public const int Achievement_Achievement_Title = 2;
    public const int Achievement_Achievement_Desc = 3;
    public const int Achievement_Achievement_Icon = 4;
    public const int Achievement_Achievement_Value1 = 5;
    public const int Achievement_Achievement_Value2 = 6;
    public const int Achievement_Achievement_Bonus = 7;
    public const int Achievement_Achievement_Annotation = 8;

    //Player_Equip
    public const int Player_Equip_ID = 0;
    /// <summary>
    /// Equipment rows span 0 to 10, and unlockLevel sits last at 10 rather than next to unlockCoin
    /// at 5, so column order here does not follow grouping by meaning.
    /// </summary>
    public const int Player_Equip_Type = 1;
    public const int Player_Equip_Name = 2;
    public const int Player_Equip_TextureName = 3;
    public const int Player_Equip_Icon = 4;
    public const int Player_Equip_unlockCoin = 5;
    public const int Player_Equip_Speed = 6;
    public const int Player_Equip_RollSpeed = 7;
    public const int Player_Equip_DirectionRange = 8;
    public const int Player_Equip_Obj = 9;
    public const int Player_Equip_unlockLevel = 10;

    //Sound
    public const int Sound_Sound_id = 0;
    public const int Sound_Sound_filename = 1;


    //空中动作得分【ignore】
    public const int Score_InAirAction_actionID = 0;
    /// <summary>
    /// Although its header marks it as ignored, this table still has six columns, from 0 to 5.
    /// </summary>
    public const int Score_InAirAction_score = 1;
    public const int Score_InAirAction_Name = 2;
    public const int Score_InAirAction_crashBuff = 3;
    public const int Score_InAirAction_desc = 4;
    public const int Score_InAirAction_animaFrame = 5;

    //空中旋转得分
    public const int Score_InAirRoll_rollDirId = 0;
    public const int Score_InAirRoll_actionId = 1;
    public const int Score_InAirRoll_minAngle = 2;
    public const int Score_InAirRoll_actionPlusMinAngle = 3;
    public const int Score_InAirRoll_plusScoreRate = 4;

    #endregion
}
