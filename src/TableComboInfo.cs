using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Combo bonus (Resources/table/Score_Combo): the extra score of a jump with a number of tricks.
/// </summary>
public class TableComboInfo
{
    public class ObjComboInfo
    {
        public int mCombo;
        public int mScore;
    }

    public List<ObjComboInfo> mListData = new List<ObjComboInfo>();

    public void Load(List<string[]> _rows)
    {
        mListData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjComboInfo _info = new ObjComboInfo();
            _info.mCombo = ClientTableDataManager.ToInt(_row[DataDefine.Score_Combo_combo]);
            _info.mScore = ClientTableDataManager.ToInt(_row[DataDefine.Score_Combo_score]);
            mListData.Add(_info);
        }
    }
}
