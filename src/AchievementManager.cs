using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Progress of the achievements, five a map as the Achievement table lists them. An achievement
/// already recorded in CacheData starts complete; one completed now is recorded there and kept in
/// the completed-first list of its map until the achievements are initialised again.
/// </summary>
public class AchievementManager
{
    /// <summary>
    /// mAchStatus values: not complete, and complete (the achievement screen shows a tick above
    /// 1).
    /// </summary>
    private const byte STATUS_NONE = 0;
    private const byte STATUS_COMPLETE = 2;

    /// <summary>
    /// GameDataManager checks the table's Value1/Value2 condition itself and reports 1 once it is
    /// met, so one report completes an achievement.
    /// </summary>
    private const int COMPLETE_VALUE = 1;

    private static AchievementManager s_instance;
    public static AchievementManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new AchievementManager();
            }
            return s_instance;
        }
    }

    private int mCurrentMap = 1;
    public int CurrentMap
    {
        get { return mCurrentMap; }
    }

    //map id -> (achievement id -> its data)
    private Dictionary<int, Dictionary<int, AchievementData>> mMapAchievementDic = new Dictionary<int, Dictionary<int, AchievementData>>();
    //map id -> achievements completed since InitAchievement
    private Dictionary<int, List<AchievementData>> mCompleteFirstDic = new Dictionary<int, List<AchievementData>>();

    /// <summary>
    /// Makes _map the current map and reloads every map's achievements from the table and
    /// CacheData; the completed-first lists start empty.
    /// </summary>
    public void InitAchievement(int _map)
    {
        mCurrentMap = _map;
        mMapAchievementDic.Clear();
        mCompleteFirstDic.Clear();
        GetMapAchievementData(_map);
    }

    /// <summary>
    /// The achievements of the current map by id, in id order; empty when the map has none.
    /// </summary>
    public Dictionary<int, AchievementData> GetCurrentMapAchievementData()
    {
        return GetMapAchievementData(mCurrentMap);
    }

    private Dictionary<int, AchievementData> GetMapAchievementData(int _map)
    {
        Dictionary<int, AchievementData> _dic;
        if (mMapAchievementDic.TryGetValue(_map, out _dic))
        {
            return _dic;
        }

        _dic = new Dictionary<int, AchievementData>();
        foreach (AchievementEnum _ach in System.Enum.GetValues(typeof(AchievementEnum)))
        {
            if (_ach == AchievementEnum.eNone)
            {
                continue;
            }
            TableAchievementlnfo.AchievementInfo _info = ClientTableDataManager.Instance.GetAchievement((int)_ach);
            if (_info == null || _info.mMapId != _map)
            {
                continue;
            }
            AchievementData _data = new AchievementData();
            _data.mAchId = (int)_ach;
            if (CacheData.Instance.PlayerInfo.mCompleteAchievementList.Contains(_data.mAchId))
            {
                _data.mAchValue = COMPLETE_VALUE;
                _data.mAchStatus = STATUS_COMPLETE;
            }
            else
            {
                _data.mAchValue = 0;
                _data.mAchStatus = STATUS_NONE;
            }
            _dic[_data.mAchId] = _data;
        }
        mMapAchievementDic[_map] = _dic;
        return _dic;
    }

    /// <summary>
    /// Adds _value to the progress of _ach on its own map. On reaching COMPLETE_VALUE it completes
    /// once: it joins the completed-first list and is recorded in CacheData.
    /// </summary>
    public void UpdateAchievement(AchievementEnum _ach, int _value)
    {
        TableAchievementlnfo.AchievementInfo _info = ClientTableDataManager.Instance.GetAchievement((int)_ach);
        if (_info == null)
        {
            return;
        }
        AchievementData _data;
        if (!GetMapAchievementData(_info.mMapId).TryGetValue((int)_ach, out _data) || _data.mAchStatus == STATUS_COMPLETE)
        {
            return;
        }

        _data.mAchValue += _value;
        if (_data.mAchValue >= COMPLETE_VALUE)
        {
            _data.mAchStatus = STATUS_COMPLETE;
            List<AchievementData> _list;
            if (!mCompleteFirstDic.TryGetValue(_info.mMapId, out _list))
            {
                _list = new List<AchievementData>();
                mCompleteFirstDic[_info.mMapId] = _list;
            }
            _list.Add(_data);
            CacheData.Instance.CompleteAchievement(_data.mAchId);
        }
    }

    /// <summary>
    /// The achievements of _map completed since the last InitAchievement, in completion order.
    /// </summary>
    public List<AchievementData> GetAchievementListCompleteFirst(int _map)
    {
        List<AchievementData> _list;
        if (mCompleteFirstDic.TryGetValue(_map, out _list))
        {
            return new List<AchievementData>(_list);
        }
        return new List<AchievementData>();
    }
}
