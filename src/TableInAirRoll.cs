using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Roll scoring (Resources/table/Score_InAirRoll), one row per roll type (1 horizontal,
/// 2 vertical, 3 diagonal) and air action. A roll is complete at mMinAngle degrees and earns
/// mPlusScoreRate times the action's score each mActionPlusMinAngle degrees.
/// </summary>
public class TableInAirRoll
{
    public class ObjInAirRollInfo
    {
        public int mRollDirId;
        public int mActionId;
        public float mMinAngle;
        public float mActionPlusMinAngle;
        public float mPlusScoreRate;
    }

    public List<ObjInAirRollInfo> mListData = new List<ObjInAirRollInfo>();

    public void Load(List<string[]> _rows)
    {
        mListData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjInAirRollInfo _info = new ObjInAirRollInfo();
            _info.mRollDirId = ClientTableDataManager.ToInt(_row[DataDefine.Score_InAirRoll_rollDirId]);
            _info.mActionId = ClientTableDataManager.ToInt(_row[DataDefine.Score_InAirRoll_actionId]);
            _info.mMinAngle = ClientTableDataManager.ToFloat(_row[DataDefine.Score_InAirRoll_minAngle]);
            _info.mActionPlusMinAngle = ClientTableDataManager.ToFloat(_row[DataDefine.Score_InAirRoll_actionPlusMinAngle]);
            _info.mPlusScoreRate = ClientTableDataManager.ToFloat(_row[DataDefine.Score_InAirRoll_plusScoreRate]);
            mListData.Add(_info);
        }
    }
}
