using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Achievements (Resources/table/Achievement), keyed by AchievementEnum value, five a map.
/// mValue1 is the threshold and mValue2 the count or duration; title and description are text
/// ids, the description taking the values as {0} and {1}.
/// </summary>
public class TableAchievementlnfo
{
    public class AchievementInfo
    {
        public int mAchId;
        public int mMapId;
        public int mAchTitle;
        public int mAchDesc;
        //icon under Resources/icon/Achievement
        public string mAchIcon;
        public float mValue1;
        public float mValue2;
        //coins paid on completion
        public int mBonus;
    }

    public Dictionary<int, AchievementInfo> mDicData = new Dictionary<int, AchievementInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            AchievementInfo _info = new AchievementInfo();
            _info.mAchId = ClientTableDataManager.ToInt(_row[DataDefine.Achievement_Achievement_ID]);
            _info.mMapId = ClientTableDataManager.ToInt(_row[DataDefine.Achievement_Achievement_MapId]);
            _info.mAchTitle = ClientTableDataManager.ToInt(_row[DataDefine.Achievement_Achievement_Title]);
            _info.mAchDesc = ClientTableDataManager.ToInt(_row[DataDefine.Achievement_Achievement_Desc]);
            _info.mAchIcon = _row[DataDefine.Achievement_Achievement_Icon].Trim();
            _info.mValue1 = ClientTableDataManager.ToFloat(_row[DataDefine.Achievement_Achievement_Value1]);
            _info.mValue2 = ClientTableDataManager.ToFloat(_row[DataDefine.Achievement_Achievement_Value2]);
            _info.mBonus = ClientTableDataManager.ToInt(_row[DataDefine.Achievement_Achievement_Bonus]);
            mDicData[_info.mAchId] = _info;
        }
    }
}
