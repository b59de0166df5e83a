using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game property table: key/value rows of tuning numbers (Resources/table/Property). Each
/// property below reads its key; a key missing from the table is logged and reads as 0.
/// </summary>
public class TableGameProperty
{
    public Dictionary<string, string> mDicData = new Dictionary<string, string>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            // A key without a value column has nothing to read.
            if (_row.Length < 2)
            {
                continue;
            }
            mDicData[_row[DataDefine.Property_Data_Key].Trim()] = _row[DataDefine.Property_Data_Value].Trim();
        }
    }

    public float GetFloat(string _key)
    {
        string _value;
        if (!mDicData.TryGetValue(_key, out _value))
        {
            Debug.LogError("---property not found---:" + _key);
            return 0f;
        }
        return ClientTableDataManager.ToFloat(_value);
    }

    public int GetInt(string _key)
    {
        string _value;
        if (!mDicData.TryGetValue(_key, out _value))
        {
            Debug.LogError("---property not found---:" + _key);
            return 0;
        }
        return ClientTableDataManager.ToInt(_value);
    }

    //score factor of a crash landing
    public float AirLandCrash { get { return GetFloat("AirLandCrash"); } }
    //rail score: (speed * time * Param1 + Param2) * Param3
    public float OnRailParam1 { get { return GetFloat("OnRailParam1"); } }
    public float OnRailParam2 { get { return GetFloat("OnRailParam2"); } }
    public float OnRailParam3 { get { return GetFloat("OnRailParam3"); } }
    //energy gained per point
    public float Score2Power { get { return GetFloat("Score2Power"); } }
    //roll damping near the end of a roll
    public float RollSlowDown { get { return GetFloat("RollSlowDown"); } }
    public float RollSlowAngle { get { return GetFloat("RollSlowAngle"); } }
    //seconds added to the timer by a crash (Speed mode)
    public int CrashAddSeconds { get { return GetInt("CrashAddSeconds"); } }
    //times each tutorial prompt is shown
    public int TutorialMax { get { return GetInt("TutorialMax"); } }
    //equipment stat maxima for the equip screen bars
    public float SpeedMax { get { return GetFloat("SpeedMax"); } }
    public float JumpSpeedMax { get { return GetFloat("JumpSpeedMax"); } }
    public float RollSpeedMax { get { return GetFloat("RollSpeedMax"); } }
    public float EquipDirectionRangeMax { get { return GetFloat("EquipDirectionRangeMax"); } }
}
