/*
 * Turns parsed table rows into skin records grouped by player, so a skin is found by its player id
 * and then its skin id. Load rebuilds the whole lookup from the rows it is given.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Skins of each player (Resources/table/Player_Skin): player id, then skin id. Names and
/// descriptions are text ids of TextManager.
/// </summary>
public class TablePlayerSkinlnfo
{
    public class SkinInfo
    {
        public int mPlayerId;
        public int mSkinId;
        public int mPlayerName;
        //texture under Resources/character/playerMap
        public string mSkinTex;
        //model under Resources/character/player (and character/UI with "_UI")
        public string mObjName;
        public int mSkinName;
        //unlock price in coins, 0 for free
        public int mPrice;
        public int mSkinDesc;
    }

    /// <summary>
    /// Holds only players that at least one row names; each inner dictionary has at least one skin.
    /// </summary>
    public Dictionary<int, Dictionary<int, SkinInfo>> mDicData = new Dictionary<int, Dictionary<int, SkinInfo>>();

    public void Load(List<string[]> _rows)
    {
        // Clearing first means a second Load replaces the earlier data instead of merging with it.
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            SkinInfo _info = new SkinInfo();
            _info.mPlayerId = ClientTableDataManager.ToInt(_row[DataDefine.Player_Skin_Player_ID]);
            _info.mSkinId = ClientTableDataManager.ToInt(_row[DataDefine.Player_Skin_Skin_ID]);
            _info.mPlayerName = ClientTableDataManager.ToInt(_row[DataDefine.Player_Skin_PlayerName]);
            _info.mSkinTex = _row[DataDefine.Player_Skin_SkinTexture].Trim();
            _info.mObjName = _row[DataDefine.Player_Skin_ObjName].Trim();
            _info.mSkinName = ClientTableDataManager.ToInt(_row[DataDefine.Player_Skin_SkinName]);
            _info.mPrice = ClientTableDataManager.ToInt(_row[DataDefine.Player_Skin_unlockCoin]);
            _info.mSkinDesc = ClientTableDataManager.ToInt(_row[DataDefine.Player_Skin_Description]);

            // The inner dictionary is made on a player's first row only, so later rows of that
            // player add to it.
            if (!mDicData.ContainsKey(_info.mPlayerId))
            {
                mDicData[_info.mPlayerId] = new Dictionary<int, SkinInfo>();
            }
            // If a player and skin id pair repeats, the later row overwrites the earlier one.
            mDicData[_info.mPlayerId][_info.mSkinId] = _info;
        }
    }
}
