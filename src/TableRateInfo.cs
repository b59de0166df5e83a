using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Jump ratings (Resources/table/Score_Rate): the lowest score of each rating and its name, which
/// also names the rating icon.
/// </summary>
public class TableRateInfo
{
    public class ObjRateInfo
    {
        public int mScore;
        public string mRate;
    }

    public List<ObjRateInfo> mListData = new List<ObjRateInfo>();

    public void Load(List<string[]> _rows)
    {
        mListData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjRateInfo _info = new ObjRateInfo();
            _info.mScore = ClientTableDataManager.ToInt(_row[DataDefine.Score_Rate_score]);
            _info.mRate = _row[DataDefine.Score_Rate_rate].Trim();
            mListData.Add(_info);
        }
    }
}
