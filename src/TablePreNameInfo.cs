using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Repeat prefixes of roll names (Resources/table/Score_PreName): the repeat count and the text
/// id of its prefix, for example 2 and "Double".
/// </summary>
public class TablePreNameInfo
{
    public class ObjPreNameInfo
    {
        public int mFlipCounter;
        public int mFlipPrename;
    }

    public List<ObjPreNameInfo> mListData = new List<ObjPreNameInfo>();

    public void Load(List<string[]> _rows)
    {
        mListData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjPreNameInfo _info = new ObjPreNameInfo();
            _info.mFlipCounter = ClientTableDataManager.ToInt(_row[DataDefine.Score_PreName_flipCounter]);
            _info.mFlipPrename = ClientTableDataManager.ToInt(_row[DataDefine.Score_PreName_flipPrename]);
            mListData.Add(_info);
        }
    }
}
