/*
 * Parses each row into an ObjScoreLevelInfo keyed by its level id. Load clears the dictionary,
 * then reads the three star scores as integers and the two reward bounds as floats. A repeated
 * level id replaces the earlier record.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Score mode stars and rewards of each map (Resources/table/Level_ScoreLevel). The rewards are
/// floats so that the reward formula divides without truncating.
/// </summary>
public class TableScoreLevelnfo
{
    public class ObjScoreLevelInfo
    {
        public int mLevelId;
        public int m1StarNeedScore;
        public int m2StarNeedScore;
        public int m3StarNeedScore;
        public float mRewardCoinMin;
        public float mRewardCoinMax;
    }

    /// <summary>
    /// Looked up by the LevelID column, so a row with LevelID 3 is mDicData[3]; a level without a
    /// row has no entry.
    /// </summary>
    public Dictionary<int, ObjScoreLevelInfo> mDicData = new Dictionary<int, ObjScoreLevelInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjScoreLevelInfo _info = new ObjScoreLevelInfo();
            _info.mLevelId = ClientTableDataManager.ToInt(_row[DataDefine.Level_ScoreLevel_LevelID]);
            _info.m1StarNeedScore = ClientTableDataManager.ToInt(_row[DataDefine.Level_ScoreLevel_1StarNeedScore]);
            _info.m2StarNeedScore = ClientTableDataManager.ToInt(_row[DataDefine.Level_ScoreLevel_2StarNeedScore]);
            _info.m3StarNeedScore = ClientTableDataManager.ToInt(_row[DataDefine.Level_ScoreLevel_3StarNeedScore]);
            // ToFloat applies only to the two reward columns; the star columns stay whole numbers
            // through ToInt.
            _info.mRewardCoinMin = ClientTableDataManager.ToFloat(_row[DataDefine.Level_ScoreLevel_RewardCoinMin]);
            _info.mRewardCoinMax = ClientTableDataManager.ToFloat(_row[DataDefine.Level_ScoreLevel_RewardCoinMax]);
            mDicData[_info.mLevelId] = _info;
        }
    }
}
