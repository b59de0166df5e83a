using System.Collections.Generic;
using System.Text.Json.Serialization;

/// <summary>
/// The player's kept data. CacheData stores it as one PlayerPrefs string and hands it to the
/// server. Lists and dictionaries are never null.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// Purchase flag. Nothing in the program sets it: it is not stored, so every read of
    /// PlayerPrefs gives an unpaid player.
    /// </summary>
    [JsonIgnore]
    public bool mPay = false;

    public string mName = string.Empty;
    public string mUID = string.Empty;
    //Facebook profile of the account
    public string mFBID = string.Empty;

    public bool mTutorialComplete = false;

    public int mCoinValue = 0;
    //highest unlocked level
    public int mUnLockLevMax = 1;

    //current choices
    public int mCharacterId = 1;
    public int mCharacterSkinId = 1;
    public int mSingleSkiId = 1;
    public int mDoubleSkiId = 11;

    //unlocked characters
    public List<int> mUnlockCharList = new List<int>();
    //character id -> unlocked skin ids
    public Dictionary<int, List<int>> mUnlockCharSkinDic = new Dictionary<int, List<int>>();
    //equip type (ClientTable.Eequipment) -> unlocked equip ids
    public Dictionary<int, List<int>> mUnlockEquipList = new Dictionary<int, List<int>>();
    //completed achievement ids
    public List<int> mCompleteAchievementList = new List<int>();

    //map index (from 0) -> best score / best time in seconds
    public Dictionary<int, int> mBestScoreDic = new Dictionary<int, int>();
    public Dictionary<int, int> mBestTimeDic = new Dictionary<int, int>();

    //challenge being answered, 0 for none
    public int mChallengeInProgress = 0;
}
