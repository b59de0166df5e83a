using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Maps of a game mode (Resources/table/Map_HighScore; Map_TimeAttack and Map_CopyCat share the
/// layout), keyed by map id. The name is a text id, the icon names Resources/icon/map/icon and
/// the map names the map object.
/// </summary>
public class TableMapInfo
{
    public class ObjMapInfo
    {
        public int mId;
        public int mName;
        public string mIcon;
    }

    public Dictionary<int, ObjMapInfo> mDicData = new Dictionary<int, ObjMapInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjMapInfo _info = new ObjMapInfo();
            _info.mId = ClientTableDataManager.ToInt(_row[DataDefine.Map_HighScore_ID]);
            _info.mName = ClientTableDataManager.ToInt(_row[DataDefine.Map_HighScore_Name]);
            _info.mIcon = _row[DataDefine.Map_HighScore_Icon].Trim();
            mDicData[_info.mId] = _info;
        }
    }
}
