/*
 * Parses roll-name rows into ObjRollNameInfo keyed by direction; Load clears the dictionary first
 * and reads both columns as integers through ClientTableDataManager.ToInt.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Roll names (Resources/table/Score_RollName), keyed by RollDirection value; name and
/// description are text ids.
/// </summary>
public class TableRollNameInfo
{
    public class ObjRollNameInfo
    {
        public int mDirection;
        public int mName;
    }

    public Dictionary<int, ObjRollNameInfo> mDicData = new Dictionary<int, ObjRollNameInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjRollNameInfo _info = new ObjRollNameInfo();
            _info.mDirection = ClientTableDataManager.ToInt(_row[DataDefine.Score_RollName_Direction]);
            _info.mName = ClientTableDataManager.ToInt(_row[DataDefine.Score_RollName_Name]);
            // Keyed by the direction column, so a repeated direction keeps only the last row's
            // name id.
            mDicData[_info.mDirection] = _info;
        }
    }
}
