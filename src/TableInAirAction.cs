using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Air actions (Resources/table/Score_InAirAction), keyed by InAirActionEnum value. Row 0 is the
/// plain jump: its score is the base score of every landing and the share that rolls earn.
/// </summary>
public class TableInAirAction
{
    public class ObjInAirAction
    {
        public int mActionId;
        public int mScore;
        public int mAnimaFrame;
    }

    public Dictionary<int, ObjInAirAction> mDicData = new Dictionary<int, ObjInAirAction>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjInAirAction _info = new ObjInAirAction();
            _info.mActionId = ClientTableDataManager.ToInt(_row[DataDefine.Score_InAirAction_actionID]);
            _info.mScore = ClientTableDataManager.ToInt(_row[DataDefine.Score_InAirAction_score]);
            _info.mAnimaFrame = ClientTableDataManager.ToInt(_row[DataDefine.Score_InAirAction_animaFrame]);
            mDicData[_info.mActionId] = _info;
        }
    }
}
