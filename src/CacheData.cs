using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// The player's data (PlayerInfo), kept as one PlayerPrefs string. Every change is stored at
/// once; SyncPlayerData also hands the data to the server.
/// </summary>
public class CacheData
{
    private const string KEY_PLAYER_INFO = "PlayerInfo";

    //a new player
    private const int NEW_PLAYER_COIN = 0;
    private const int NEW_PLAYER_LEVEL = 1;
    private const int NEW_PLAYER_CHARACTER = 1;
    private const int NEW_PLAYER_SKIN = 1;
    private const int NEW_PLAYER_SINGLE_SKI = 1;
    private const int NEW_PLAYER_DOUBLE_SKI = 11;

    //modes of UpdateModeScore
    public const int MODE_SCORE = 1;
    public const int MODE_TIME = 2;

    private static readonly JsonSerializerOptions s_JsonOptions = new JsonSerializerOptions { IncludeFields = true };

    private static CacheData s_Instance;
    public static CacheData Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new CacheData();
                s_Instance.InitPlayerData();
            }
            return s_Instance;
        }
    }

    private PlayerInfo mPlayerInfo;
    public PlayerInfo PlayerInfo
    {
        get { return mPlayerInfo; }
    }

    /// <summary>
    /// Reads the player from PlayerPrefs. Without stored data (first start, or after
    /// PlayerPrefs.DeleteAll) a new player is made and stored.
    /// </summary>
    public void InitPlayerData()
    {
        if (PlayerPrefs.HasKey(KEY_PLAYER_INFO))
        {
            mPlayerInfo = JsonSerializer.Deserialize<PlayerInfo>(PlayerPrefs.GetString(KEY_PLAYER_INFO), s_JsonOptions);
        }
        else
        {
            mPlayerInfo = NewPlayerInfo();
            SavePlayerData();
        }
    }

    /// <summary>
    /// Takes the player data that the server kept (the string SyncPlayerData hands it) and stores
    /// it.
    /// </summary>
    public void LoadPlayerData(string _playerData)
    {
        mPlayerInfo = JsonSerializer.Deserialize<PlayerInfo>(_playerData, s_JsonOptions);
        SavePlayerData();
    }

    /// <summary>
    /// A new player rides character 1 in skin 1 with single ski 1 and double board 11, and owns
    /// what the tables give for free: a character whose first skin costs nothing, the free skins
    /// of the characters owned, and the free equipment of the start level.
    /// </summary>
    private PlayerInfo NewPlayerInfo()
    {
        PlayerInfo _info = new PlayerInfo();
        _info.mCoinValue = NEW_PLAYER_COIN;
        _info.mUnLockLevMax = NEW_PLAYER_LEVEL;
        _info.mCharacterId = NEW_PLAYER_CHARACTER;
        _info.mCharacterSkinId = NEW_PLAYER_SKIN;
        _info.mSingleSkiId = NEW_PLAYER_SINGLE_SKI;
        _info.mDoubleSkiId = NEW_PLAYER_DOUBLE_SKI;

        AddUnique(_info.mUnlockCharList, NEW_PLAYER_CHARACTER);
        AddUnique(GetList(_info.mUnlockCharSkinDic, NEW_PLAYER_CHARACTER), NEW_PLAYER_SKIN);
        AddUnique(GetList(_info.mUnlockEquipList, ClientTable.Eequipment.Skates), NEW_PLAYER_SINGLE_SKI);
        AddUnique(GetList(_info.mUnlockEquipList, ClientTable.Eequipment.SkateboardEquipment), NEW_PLAYER_DOUBLE_SKI);

        if (ClientTableDataManager.Instance.mTablePlayer == null)
        {
            ClientTableDataManager.Instance.InitPlayerConfigInfo();
        }
        foreach (int _playerId in ClientTableDataManager.Instance.mTablePlayer.mDicData.Keys)
        {
            Dictionary<int, TablePlayerSkinlnfo.SkinInfo> _skins = ClientTableDataManager.Instance.GetSkinInfoDic(_playerId);
            if (_skins == null)
            {
                continue;
            }
            TablePlayerSkinlnfo.SkinInfo _first;
            if (_skins.TryGetValue(1, out _first) && _first.mPrice == 0)
            {
                AddUnique(_info.mUnlockCharList, _playerId);
            }
            if (!_info.mUnlockCharList.Contains(_playerId))
            {
                continue;
            }
            foreach (TablePlayerSkinlnfo.SkinInfo _skin in _skins.Values)
            {
                if (_skin.mPrice == 0)
                {
                    AddUnique(GetList(_info.mUnlockCharSkinDic, _playerId), _skin.mSkinId);
                }
            }
        }

        if (ClientTableDataManager.Instance.mTableEquipInfo == null)
        {
            ClientTableDataManager.Instance.InitEquip();
        }
        foreach (TableEquiplnfo.EquipInfo _equip in ClientTableDataManager.Instance.mTableEquipInfo.mDicData.Values)
        {
            if (_equip.mUnlockCoin == 0 && _equip.mUnlockLevel <= _info.mUnLockLevMax)
            {
                AddUnique(GetList(_info.mUnlockEquipList, _equip.mEquipType), _equip.mEquipId);
            }
        }
        return _info;
    }

    private static List<int> GetList(Dictionary<int, List<int>> _dic, int _key)
    {
        List<int> _list;
        if (!_dic.TryGetValue(_key, out _list))
        {
            _list = new List<int>();
            _dic[_key] = _list;
        }
        return _list;
    }

    private static void AddUnique(List<int> _list, int _value)
    {
        if (!_list.Contains(_value))
        {
            _list.Add(_value);
        }
    }

    private void SavePlayerData()
    {
        PlayerPrefs.SetString(KEY_PLAYER_INFO, JsonSerializer.Serialize(mPlayerInfo, s_JsonOptions));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Stores the player and, with _upload, hands the data to the server.
    /// </summary>
    public void SyncPlayerData(bool _upload)
    {
        SavePlayerData();
        if (_upload)
        {
            GameNetwork.RequestSyncPlayerData(JsonSerializer.Serialize(mPlayerInfo, s_JsonOptions), mPlayerInfo.mBestScoreDic, mPlayerInfo.mBestTimeDic);
        }
    }

    #region 金币
    public void AddCoin(int _value)
    {
        mPlayerInfo.mCoinValue += _value;
        SavePlayerData();
    }

    /// <summary>
    /// Spends coins only when the balance covers the price.
    /// </summary>
    public void UseCoin(int _value)
    {
        if (mPlayerInfo.mCoinValue < _value)
        {
            return;
        }
        mPlayerInfo.mCoinValue -= _value;
        SavePlayerData();
    }
    #endregion

    #region 解锁
    public void UnLockChar(int _playerId)
    {
        AddUnique(mPlayerInfo.mUnlockCharList, _playerId);
        SavePlayerData();
    }

    public void UnLockCharSkin(int _playerId, int _skinId)
    {
        AddUnique(GetList(mPlayerInfo.mUnlockCharSkinDic, _playerId), _skinId);
        SavePlayerData();
    }

    public void UnlockEquip(int _equipType, int _equipId)
    {
        AddUnique(GetList(mPlayerInfo.mUnlockEquipList, _equipType), _equipId);
        SavePlayerData();
    }

    public int GetUnLockLev()
    {
        return mPlayerInfo.mUnLockLevMax;
    }
    #endregion

    /// <summary>
    /// Records a completed achievement once and pays its table bonus the first time.
    /// </summary>
    public void CompleteAchievement(int _achId)
    {
        if (mPlayerInfo.mCompleteAchievementList.Contains(_achId))
        {
            return;
        }
        mPlayerInfo.mCompleteAchievementList.Add(_achId);
        TableAchievementlnfo.AchievementInfo _achInfo = ClientTableDataManager.Instance.GetAchievement(_achId);
        if (_achInfo != null)
        {
            mPlayerInfo.mCoinValue += _achInfo.mBonus;
        }
        SavePlayerData();
    }

    #region 新手引导
    public void TutorialComplete()
    {
        mPlayerInfo.mTutorialComplete = true;
        SavePlayerData();
    }

    public void TutorialOn()
    {
        mPlayerInfo.mTutorialComplete = false;
        SavePlayerData();
    }
    #endregion

    #region 当前角色与装备
    public int GetCurrentCharacterId()
    {
        return mPlayerInfo.mCharacterId;
    }

    public void UpdateCharacterId(int _id)
    {
        mPlayerInfo.mCharacterId = _id;
        SavePlayerData();
    }

    public int GetCurrentCharacterSkinId()
    {
        return mPlayerInfo.mCharacterSkinId;
    }

    public void UpdateCharacterSkinId(int _id)
    {
        mPlayerInfo.mCharacterSkinId = _id;
        SavePlayerData();
    }

    public int GetCurrentSingleSkiId()
    {
        return mPlayerInfo.mSingleSkiId;
    }

    public void UpdateSingleSkiId(int _id)
    {
        mPlayerInfo.mSingleSkiId = _id;
        SavePlayerData();
    }

    public int GetCurrentDoubleSkiId()
    {
        return mPlayerInfo.mDoubleSkiId;
    }

    public void UpdateDoubleSkiId(int _id)
    {
        mPlayerInfo.mDoubleSkiId = _id;
        SavePlayerData();
    }
    #endregion

    #region 账号
    public string GetPlayerName()
    {
        return mPlayerInfo.mName;
    }

    public void UpdatePlayerName(string _name)
    {
        mPlayerInfo.mName = _name;
        SavePlayerData();
    }

    public void UpdateUID(string _uid)
    {
        mPlayerInfo.mUID = _uid;
        SavePlayerData();
    }

    public void UpdateFBID(string _fbId)
    {
        mPlayerInfo.mFBID = _fbId;
        SavePlayerData();
    }
    #endregion

    /// <summary>
    /// Keeps the best result of a map: mode 1 is a score (higher is better), mode 2 a time in
    /// seconds (lower is better). _mapIndex starts at 0. A finished map opens the next level (the
    /// tables' level ids are map ids), which the unlock levels of characters and equipment need.
    /// </summary>
    public void UpdateModeScore(int _mode, int _value, int _mapIndex)
    {
        int _best;
        if (_mode == MODE_SCORE)
        {
            if (!mPlayerInfo.mBestScoreDic.TryGetValue(_mapIndex, out _best) || _value > _best)
            {
                mPlayerInfo.mBestScoreDic[_mapIndex] = _value;
            }
        }
        else if (_mode == MODE_TIME)
        {
            if (!mPlayerInfo.mBestTimeDic.TryGetValue(_mapIndex, out _best) || _value < _best)
            {
                mPlayerInfo.mBestTimeDic[_mapIndex] = _value;
            }
        }
        if (mPlayerInfo.mUnLockLevMax < _mapIndex + 2)
        {
            mPlayerInfo.mUnLockLevMax = _mapIndex + 2;
        }
        SavePlayerData();
    }

    /// <summary>
    /// Marks the challenge this player is answering.
    /// </summary>
    public void SetChallengeInProgress(int _challengeId)
    {
        mPlayerInfo.mChallengeInProgress = _challengeId;
        SavePlayerData();
    }
}
