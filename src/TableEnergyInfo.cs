using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Energy levels (Resources/table/Score_Energy) in ascending order of their start point. The last
/// level is the top one.
/// </summary>
public class TableEnergyInfo
{
    public class ObjEnergyConfigInfo
    {
        public int mLv;
        //energy at which this level starts
        public float mPoint;
        //score multiplier (Score mode)
        public float mScoreBuff;
        //speed bonus (Speed mode)
        public float mSpeedBuff;
        //seconds without scoring before energy drains
        public float mKeepTime;
        //seconds between automatic deductions
        public float mAutodeductRate;
        public float mAutodeduct;
        public float mCrashdeduct;
        public bool mIsMaxLev;
    }

    public List<ObjEnergyConfigInfo> mListData = new List<ObjEnergyConfigInfo>();

    public void Load(List<string[]> _rows)
    {
        mListData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjEnergyConfigInfo _info = new ObjEnergyConfigInfo();
            _info.mLv = ClientTableDataManager.ToInt(_row[DataDefine.Score_Energy_lv]);
            _info.mPoint = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_point]);
            _info.mScoreBuff = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_scoreBuff]);
            _info.mSpeedBuff = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_speedBuff]);
            _info.mKeepTime = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_keepTime]);
            _info.mAutodeductRate = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_autodeductRate]);
            _info.mAutodeduct = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_autodeduct]);
            _info.mCrashdeduct = ClientTableDataManager.ToFloat(_row[DataDefine.Score_Energy_crashdeduct]);
            mListData.Add(_info);
        }

        mListData.Sort((a, b) => a.mPoint.CompareTo(b.mPoint));
        if (mListData.Count > 0)
        {
            mListData[mListData.Count - 1].mIsMaxLev = true;
        }
    }
}
