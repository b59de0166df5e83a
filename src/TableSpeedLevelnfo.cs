using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Speed mode stars and rewards of each map (Resources/table/Level_SpeedLevel). Star times are
/// the largest whole seconds that still earn the star, so the 1-star time is the largest.
/// </summary>
public class TableSpeedLevelnfo
{
    public class ObjSpeedLevelInfo
    {
        public int mLevelId;
        public int m1StarNeedTime;
        public int m2StarNeedTime;
        public int m3StarNeedTime;
        public float mRewardCoinMin;
        public float mRewardCoinMax;
    }

    public Dictionary<int, ObjSpeedLevelInfo> mDicData = new Dictionary<int, ObjSpeedLevelInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjSpeedLevelInfo _info = new ObjSpeedLevelInfo();
            _info.mLevelId = ClientTableDataManager.ToInt(_row[DataDefine.Level_SpeedLevel_LevelID]);
            _info.m1StarNeedTime = ClientTableDataManager.ToInt(_row[DataDefine.Level_SpeedLevel_1StarNeedTime]);
            _info.m2StarNeedTime = ClientTableDataManager.ToInt(_row[DataDefine.Level_SpeedLevel_2StarNeedTime]);
            _info.m3StarNeedTime = ClientTableDataManager.ToInt(_row[DataDefine.Level_SpeedLevel_3StarNeedTime]);
            _info.mRewardCoinMin = ClientTableDataManager.ToFloat(_row[DataDefine.Level_SpeedLevel_RewardCoinMin]);
            _info.mRewardCoinMax = ClientTableDataManager.ToFloat(_row[DataDefine.Level_SpeedLevel_RewardCoinMax]);
            mDicData[_info.mLevelId] = _info;
        }
    }
}
