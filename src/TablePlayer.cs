/*
 * Reads the player table rows into ObjPlayerConfigInfo records keyed by mId. Load empties the
 * dictionary, then reads each row's columns at the DataDefine indices. Numbers go through
 * ClientTableDataManager.ToInt or ToFloat, and the ski object name is kept as trimmed text.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base values of each player (Resources/table/Player_Player), keyed by player id 1 to 4.
/// </summary>
public class TablePlayer
{
    /// <summary>
    /// Filled only by Load, where every field comes from one column of the same row.
    /// </summary>
    public class ObjPlayerConfigInfo
    {
        public int mId;
        public float mSpeed;
        public float mRailSpeed;
        public float mHMoveSpeed;
        public float mGravity;
        public float mHlerpSpeed;
        public float mHRollSpeed;
        public float mVRollSpeed;
        //jump cool-down
        public float mJumpCoolDown;
        //level (map) that unlocks the player
        public int mUnlockLevel;
        //coin pick-up distance
        public float mCaptureCoinDis;
        //equip type the player rides: ClientTable.Eequipment.Skates (1) or SkateboardEquipment (2)
        public int mSkiType;
        public string mSkiObjName;
    }

    /// <summary>
    /// Keyed by the row's ID column rather than by row position, so ids need not be contiguous or
    /// in order.
    /// </summary>
    public Dictionary<int, ObjPlayerConfigInfo> mDicData = new Dictionary<int, ObjPlayerConfigInfo>();

    public void Load(List<string[]> _rows)
    {
        // Clearing first makes a second Load a full replacement, so rows removed from the table do
        // not linger; the dictionary object itself is kept.
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjPlayerConfigInfo _info = new ObjPlayerConfigInfo();
            // Every row must reach the highest DataDefine index used below, or indexing throws
            // partway through the load, after the clear.
            _info.mId = ClientTableDataManager.ToInt(_row[DataDefine.Player_Player_ID]);
            _info.mSpeed = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_Speed]);
            _info.mRailSpeed = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_RailSpeed]);
            _info.mHMoveSpeed = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_HMoveSpeed]);
            _info.mGravity = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_Gravity]);
            _info.mHlerpSpeed = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_HlerpSpeed]);
            _info.mHRollSpeed = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_HRollSpeed]);
            _info.mVRollSpeed = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_VRollSpeed]);
            _info.mJumpCoolDown = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_JumpCoolDwon]);
            _info.mUnlockLevel = ClientTableDataManager.ToInt(_row[DataDefine.Player_Player_unlockLevel]);
            _info.mCaptureCoinDis = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Player_CaptureCoinDis]);
            _info.mSkiType = ClientTableDataManager.ToInt(_row[DataDefine.Player_Player_SkiType]);
            _info.mSkiObjName = _row[DataDefine.Player_Player_SkiObjName].Trim();
            // Indexer assignment rather than Add: two rows with ID 2 leave only the second.
            mDicData[_info.mId] = _info;
        }
    }
}
