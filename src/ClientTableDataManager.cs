using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Lazy singleton that holds every data table of the game. Tables are tab-separated text assets
/// in Resources/table, one row a line after a header line, with the column order of DataDefine.
/// The game property table is loaded on creation because it is read without a check; the other
/// tables are loaded by their Init method or on the first lookup.
/// </summary>
public class ClientTableDataManager
{
    private static ClientTableDataManager s_Instance = null;
    public static ClientTableDataManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ClientTableDataManager();
                s_Instance.InitGameProperty();
            }
            return s_Instance;
        }
    }

    public const string TABLE_PATH = "table/";

    public TableGameProperty m_TableGameProperty = null;
    public TablePlayer mTablePlayer = null;
    public TablePlayerSkinlnfo mTablePlayerSkinInfo = null;
    public TableEquiplnfo mTableEquipInfo = null;
    public TableEnergyInfo mTableEnergyInfo = null;
    public TableComboInfo mTableComboInfo = null;
    public TableRateInfo mTableRateInfo = null;
    public TablePreNameInfo mTablePreNameInfo = null;
    public TableRollNameInfo mTableRollNameInfo = null;
    public TableInAirAction mTableInAirAction = null;
    public TableInAirRoll mTableInAirRoll = null;
    public TableScoreLevelnfo mTableScoreLevelInfo = null;
    public TableSpeedLevelnfo mTableSpeedLevelInfo = null;
    public TableMapInfo mTableHighScoreInfo = null;
    public TableAchievementlnfo mTableAchievementInfo = null;
    public TableSoundInfo mTableSoundInfo = null;

    #region Reading
    /// <summary>
    /// Reads Resources/table/_name and returns its rows split at tabs. The first line is the
    /// header and is skipped, as are empty lines. A missing table is logged and gives no rows.
    /// </summary>
    public static List<string[]> LoadTable(string _name)
    {
        List<string[]> _rows = new List<string[]>();
        TextAsset _asset = Resources.Load(TABLE_PATH + _name) as TextAsset;
        if (_asset == null)
        {
            Debug.LogError("---table not found---:" + _name);
            return _rows;
        }

        string[] _lines = _asset.text.Split('\n');
        for (int i = 1; i < _lines.Length; i++)
        {
            string _line = _lines[i].TrimEnd('\r');
            if (string.IsNullOrEmpty(_line.Trim()))
            {
                continue;
            }
            _rows.Add(_line.Split('\t'));
        }
        return _rows;
    }

    public static int ToInt(string _value)
    {
        return int.Parse(_value.Trim(), CultureInfo.InvariantCulture);
    }

    public static float ToFloat(string _value)
    {
        return float.Parse(_value.Trim(), CultureInfo.InvariantCulture);
    }
    #endregion

    #region Init
    public void InitGameProperty()
    {
        m_TableGameProperty = new TableGameProperty();
        m_TableGameProperty.Load(LoadTable("Property"));
    }

    public void InitPlayerConfigInfo()
    {
        mTablePlayer = new TablePlayer();
        mTablePlayer.Load(LoadTable("Player_Player"));
    }

    public void InitEquip()
    {
        mTableEquipInfo = new TableEquiplnfo();
        mTableEquipInfo.Load(LoadTable("Player_Equip"));
    }

    public void InitHighScoreMode()
    {
        mTableHighScoreInfo = new TableMapInfo();
        mTableHighScoreInfo.Load(LoadTable("Map_HighScore"));
    }

    private void InitSkin()
    {
        mTablePlayerSkinInfo = new TablePlayerSkinlnfo();
        mTablePlayerSkinInfo.Load(LoadTable("Player_Skin"));
    }

    private void InitEnergy()
    {
        mTableEnergyInfo = new TableEnergyInfo();
        mTableEnergyInfo.Load(LoadTable("Score_Energy"));
    }

    private void InitCombo()
    {
        mTableComboInfo = new TableComboInfo();
        mTableComboInfo.Load(LoadTable("Score_Combo"));
    }

    private void InitRate()
    {
        mTableRateInfo = new TableRateInfo();
        mTableRateInfo.Load(LoadTable("Score_Rate"));
    }

    private void InitRollName()
    {
        mTablePreNameInfo = new TablePreNameInfo();
        mTablePreNameInfo.Load(LoadTable("Score_PreName"));
        mTableRollNameInfo = new TableRollNameInfo();
        mTableRollNameInfo.Load(LoadTable("Score_RollName"));
    }

    private void InitInAirAction()
    {
        mTableInAirAction = new TableInAirAction();
        mTableInAirAction.Load(LoadTable("Score_InAirAction"));
    }

    private void InitInAirRoll()
    {
        mTableInAirRoll = new TableInAirRoll();
        mTableInAirRoll.Load(LoadTable("Score_InAirRoll"));
    }

    private void InitLevel()
    {
        mTableScoreLevelInfo = new TableScoreLevelnfo();
        mTableScoreLevelInfo.Load(LoadTable("Level_ScoreLevel"));
        mTableSpeedLevelInfo = new TableSpeedLevelnfo();
        mTableSpeedLevelInfo.Load(LoadTable("Level_SpeedLevel"));
    }

    private void InitAchievement()
    {
        mTableAchievementInfo = new TableAchievementlnfo();
        mTableAchievementInfo.Load(LoadTable("Achievement"));
    }

    private void InitSound()
    {
        mTableSoundInfo = new TableSoundInfo();
        mTableSoundInfo.Load(LoadTable("Sound"));
    }
    #endregion

    #region Player
    public TablePlayer.ObjPlayerConfigInfo GetPlayerConfigInfoById(int _id)
    {
        if (mTablePlayer == null)
        {
            InitPlayerConfigInfo();
        }

        TablePlayer.ObjPlayerConfigInfo _info = null;
        mTablePlayer.mDicData.TryGetValue(_id, out _info);
        return _info;
    }

    public TablePlayerSkinlnfo.SkinInfo GetSkinInfo(int _playerId, int _skinId)
    {
        Dictionary<int, TablePlayerSkinlnfo.SkinInfo> _dic = GetSkinInfoDic(_playerId);
        TablePlayerSkinlnfo.SkinInfo _info = null;
        if (_dic != null)
        {
            _dic.TryGetValue(_skinId, out _info);
        }
        return _info;
    }

    /// <summary>
    /// The skins of one player keyed by skin id, or null when the player has none.
    /// </summary>
    public Dictionary<int, TablePlayerSkinlnfo.SkinInfo> GetSkinInfoDic(int _playerId)
    {
        if (mTablePlayerSkinInfo == null)
        {
            InitSkin();
        }

        Dictionary<int, TablePlayerSkinlnfo.SkinInfo> _dic = null;
        mTablePlayerSkinInfo.mDicData.TryGetValue(_playerId, out _dic);
        return _dic;
    }

    /// <summary>
    /// Name of the player prefab under Resources/character/player for this player and skin.
    /// </summary>
    public string GetPlayerObjName(int _playerId, int _skinId)
    {
        TablePlayerSkinlnfo.SkinInfo _info = GetSkinInfo(_playerId, _skinId);
        if (_info == null)
        {
            Debug.LogError("---skin not found---:" + _playerId + "," + _skinId);
            return string.Empty;
        }
        return _info.mObjName;
    }

    public TableEquiplnfo.EquipInfo GetEquipInfo(int _id)
    {
        if (mTableEquipInfo == null)
        {
            InitEquip();
        }

        TableEquiplnfo.EquipInfo _info = null;
        mTableEquipInfo.mDicData.TryGetValue(_id, out _info);
        return _info;
    }
    #endregion

    #region Energy
    /// <summary>
    /// The highest level whose start point is not above _point. A point below every level (a
    /// negative value) gives the lowest level.
    /// </summary>
    public TableEnergyInfo.ObjEnergyConfigInfo GetEnergyInfoByPoint(float _point)
    {
        if (mTableEnergyInfo == null)
        {
            InitEnergy();
        }

        TableEnergyInfo.ObjEnergyConfigInfo _ret = null;
        for (int i = 0; i < mTableEnergyInfo.mListData.Count; i++)
        {
            TableEnergyInfo.ObjEnergyConfigInfo _info = mTableEnergyInfo.mListData[i];
            if (_info.mPoint <= _point)
            {
                _ret = _info;
            }
        }

        if (_ret == null && mTableEnergyInfo.mListData.Count > 0)
        {
            _ret = mTableEnergyInfo.mListData[0];
        }
        return _ret;
    }

    /// <summary>
    /// Start point of the level after _lv. The top level has no next level and gives its own
    /// start point.
    /// </summary>
    public float GetNextLvEnergyPoint(int _lv)
    {
        if (mTableEnergyInfo == null)
        {
            InitEnergy();
        }

        float _point = 0f;
        for (int i = 0; i < mTableEnergyInfo.mListData.Count; i++)
        {
            TableEnergyInfo.ObjEnergyConfigInfo _info = mTableEnergyInfo.mListData[i];
            if (_info.mLv == _lv)
            {
                _point = _info.mPoint;
            }
            if (_info.mLv == _lv + 1)
            {
                return _info.mPoint;
            }
        }
        return _point;
    }
    #endregion

    #region In air
    public TableInAirAction.ObjInAirAction GetInAirActionInfoById(int _id)
    {
        if (mTableInAirAction == null)
        {
            InitInAirAction();
        }

        TableInAirAction.ObjInAirAction _info = null;
        mTableInAirAction.mDicData.TryGetValue(_id, out _info);
        return _info;
    }

    /// <summary>
    /// Bonus score for a number of tricks in one jump: the row with the highest combo count not
    /// above _combo, or 0 when no row is reached.
    /// </summary>
    public int GetInAirActionComboScore(int _combo)
    {
        if (mTableComboInfo == null)
        {
            InitCombo();
        }

        int _score = 0;
        int _best = int.MinValue;
        for (int i = 0; i < mTableComboInfo.mListData.Count; i++)
        {
            TableComboInfo.ObjComboInfo _info = mTableComboInfo.mListData[i];
            if (_info.mCombo <= _combo && _info.mCombo > _best)
            {
                _best = _info.mCombo;
                _score = _info.mScore;
            }
        }
        return _score;
    }

    /// <summary>
    /// _type is 1 for horizontal, 2 for vertical and 3 for diagonal rolls; _actionId is the air
    /// action being held. Null when the table has no such row.
    /// </summary>
    public TableInAirRoll.ObjInAirRollInfo GetInAirRollInfo(int _type, int _actionId)
    {
        if (mTableInAirRoll == null)
        {
            InitInAirRoll();
        }

        for (int i = 0; i < mTableInAirRoll.mListData.Count; i++)
        {
            TableInAirRoll.ObjInAirRollInfo _info = mTableInAirRoll.mListData[i];
            if (_info.mRollDirId == _type && _info.mActionId == _actionId)
            {
                return _info;
            }
        }
        return null;
    }

    /// <summary>
    /// Name of a roll: the repeat prefix of Score_PreName for the current count (horizontal
    /// count for Left and Right, flip count for the rest) followed by the direction's name from
    /// Score_RollName. A count with no prefix row takes the prefix of the highest row below it;
    /// a count below every row has no prefix. Example: Left with a count of 2 gives
    /// "Double Left Spin".
    /// </summary>
    public string GetRollActionNameByDir(int _dir, int _hRollCounter, int _flipCounter)
    {
        if (mTableRollNameInfo == null)
        {
            InitRollName();
        }

        int _counter = _flipCounter;
        if (_dir == (int)RollDirection.Left || _dir == (int)RollDirection.Right)
        {
            _counter = _hRollCounter;
        }

        string _name = string.Empty;
        TableRollNameInfo.ObjRollNameInfo _nameInfo = null;
        if (mTableRollNameInfo.mDicData.TryGetValue(_dir, out _nameInfo))
        {
            _name = TextManager.GetInstance().GetText(_nameInfo.mName);
        }

        int _preName = 0;
        int _best = int.MinValue;
        for (int i = 0; i < mTablePreNameInfo.mListData.Count; i++)
        {
            TablePreNameInfo.ObjPreNameInfo _info = mTablePreNameInfo.mListData[i];
            if (_info.mFlipCounter <= _counter && _info.mFlipCounter > _best)
            {
                _best = _info.mFlipCounter;
                _preName = _info.mFlipPrename;
            }
        }

        if (_preName > 0)
        {
            string _pre = TextManager.GetInstance().GetText(_preName);
            if (!string.IsNullOrEmpty(_pre))
            {
                return _pre + " " + _name;
            }
        }
        return _name;
    }

    /// <summary>
    /// Rating of a jump score: the rate of the row with the highest score not above _score, or
    /// an empty string below the lowest row. The rate names the icon Resources/icon/icon_rate.
    /// </summary>
    public string GetRateNameByScore(int _score)
    {
        if (mTableRateInfo == null)
        {
            InitRate();
        }

        string _rate = string.Empty;
        int _best = int.MinValue;
        for (int i = 0; i < mTableRateInfo.mListData.Count; i++)
        {
            TableRateInfo.ObjRateInfo _info = mTableRateInfo.mListData[i];
            if (_info.mScore <= _score && _info.mScore > _best)
            {
                _best = _info.mScore;
                _rate = _info.mRate;
            }
        }
        return _rate;
    }
    #endregion

    #region Level
    public TableScoreLevelnfo.ObjScoreLevelInfo GetScoreLevInfoById(int _id)
    {
        if (mTableScoreLevelInfo == null)
        {
            InitLevel();
        }

        TableScoreLevelnfo.ObjScoreLevelInfo _info = null;
        mTableScoreLevelInfo.mDicData.TryGetValue(_id, out _info);
        return _info;
    }

    public TableSpeedLevelnfo.ObjSpeedLevelInfo GetSpeedLevInfoById(int _id)
    {
        if (mTableSpeedLevelInfo == null)
        {
            InitLevel();
        }

        TableSpeedLevelnfo.ObjSpeedLevelInfo _info = null;
        mTableSpeedLevelInfo.mDicData.TryGetValue(_id, out _info);
        return _info;
    }

    public TableMapInfo.ObjMapInfo GetHighScoreMode(int _id)
    {
        if (mTableHighScoreInfo == null)
        {
            InitHighScoreMode();
        }

        TableMapInfo.ObjMapInfo _info = null;
        mTableHighScoreInfo.mDicData.TryGetValue(_id, out _info);
        return _info;
    }
    #endregion

    #region Achievement
    public TableAchievementlnfo.AchievementInfo GetAchievement(int _id)
    {
        if (mTableAchievementInfo == null)
        {
            InitAchievement();
        }

        TableAchievementlnfo.AchievementInfo _info = null;
        mTableAchievementInfo.mDicData.TryGetValue(_id, out _info);
        return _info;
    }
    #endregion

    #region Sound
    public TableSoundInfo.ObjSoundInfo GetSoundInfo(int _id)
    {
        if (mTableSoundInfo == null)
        {
            InitSound();
        }

        TableSoundInfo.ObjSoundInfo _info = null;
        mTableSoundInfo.mDicData.TryGetValue(_id, out _info);
        return _info;
    }
    #endregion
}
