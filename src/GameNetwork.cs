using UnityEngine;
using System.Collections.Generic;
using GameServer;

/// <summary>
/// The game's requests to the server. Each one is sent through NetworkManager, answered on a later
/// frame, and the answer is handed to the manager the screens read (RankManager, PlayerListManager,
/// CacheData, AccountService). A failure (code below -1000) shows the connection-failed notice.
/// </summary>
public static partial class GameNetwork
{
    /// <summary>
    /// The signed-in account's uid as the server numbers it; 0 when no one is signed in.
    /// </summary>
    public static long CurrentUId()
    {
        long _uid;
        long.TryParse(AccountService.Instance.UId, out _uid);
        return _uid;
    }

    /// <summary>
    /// The connection-failed notice (text 36) with the dialog type whose OK leads back.
    /// </summary>
    public static void ShowNetworkError(eType _type)
    {
        MessageboxInfo _info = new MessageboxInfo();
        _info.mInfo = TextManager.GetInstance().GetText(36);
        _info.mStyle = eStyle.OK;
        _info.mType = _type;
        MessageboxManager.instance.ShowMessagebox(_info);
    }

    #region Leaderboard

    /// <summary>
    /// Time and score boards of map _level (1 to 6) over all accounts, rows from index _start on.
    /// </summary>
    public static void RequestLeaderboardData(int _level, int _start)
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() => AnswerLeaderboard(_uid, _level, _start, null));
    }

    /// <summary>
    /// The same boards over the player and the accounts of the given Facebook friends.
    /// </summary>
    public static void RequestFBLeaderboardData(int _level, int _start, List<string> _friendIds)
    {
        long _uid = CurrentUId();
        List<string> _ids = new List<string>(_friendIds);
        NetworkManager.instance.Request(() => AnswerLeaderboard(_uid, _level, _start, _ids));
    }

    private static void AnswerLeaderboard(long _uid, int _level, int _start, List<string> _friendIds)
    {
        List<ServerRank> _timeRows;
        List<ServerRank> _scoreRows = null;
        ServerRank _timeSelf;
        ServerRank _scoreSelf = null;

        int _code = Server.Instance.GetLeaderboard(_uid, _level - 1, RankMode.Time, _start, _friendIds, out _timeRows, out _timeSelf);
        if (_code >= -1000)
        {
            _code = Server.Instance.GetLeaderboard(_uid, _level - 1, RankMode.Score, _start, _friendIds, out _scoreRows, out _scoreSelf);
        }

        if (_code < -1000)
        {
            Debug.LogError("RequestLeaderboardData failed " + _code);
            RankManager.instance.HideLeaderboard();
            ShowNetworkError(eType.Internet_Leaderboard);
            return;
        }

        RankManager _rank = RankManager.instance;
        _rank.mRankData_TimeMode_List = ToRankList(_timeRows, RankManager.ERankType.eTimeMode, _uid);
        _rank.mRankData_HighScore_List = ToRankList(_scoreRows, RankManager.ERankType.eScoreMode, _uid);
        _rank.mCurRankRepData_TimeMode = _timeSelf == null ? null : ToRankData(_timeSelf, RankManager.ERankType.eTimeMode, _uid);
        _rank.mCurRankRepData_HighScore = _scoreSelf == null ? null : ToRankData(_scoreSelf, RankManager.ERankType.eScoreMode, _uid);
        _rank.UpdateLeaderboard();
    }

    private static RankData ToRankData(ServerRank _row, RankManager.ERankType _type, long _uid)
    {
        RankData _data = new RankData();
        _data.mType = _type;
        _data.mUid = _row.UId.ToString();
        _data.mName = _row.Name;
        _data.mRank = _row.Rank;
        _data.mSelf = _row.UId == _uid;
        _data.mLeagueScore = _row.Value;
        return _data;
    }

    private static List<RankData> ToRankList(List<ServerRank> _rows, RankManager.ERankType _type, long _uid)
    {
        List<RankData> _list = new List<RankData>();
        for (int i = 0; i < _rows.Count; i++)
        {
            _list.Add(ToRankData(_rows[i], _type, _uid));
        }
        return _list;
    }

    #endregion

    #region Opponents

    /// <summary>
    /// The opponents: every other account with its wins and losses. _type 0 asks for the list and
    /// 1 refreshes it; the server answers both with the whole list.
    /// </summary>
    public static void RequestMatchChallengeList(int _type)
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() =>
        {
            List<ObjChallengePlayerInfo> _list = AnswerOpponents(_uid, null, _type);
            if (_list != null)
            {
                PlayerListManager.instance.UpdatePlayerList(_list);
            }
        });
    }

    /// <summary>
    /// The opponents among the accounts of the given Facebook friends.
    /// </summary>
    public static void RequestFBMatchChallengeList(List<string> _friendIds)
    {
        long _uid = CurrentUId();
        List<string> _ids = new List<string>(_friendIds);
        NetworkManager.instance.Request(() =>
        {
            List<ObjChallengePlayerInfo> _list = AnswerOpponents(_uid, _ids, 0);
            if (_list != null)
            {
                PlayerListManager.instance.UpdateFBPlayerList(_list);
            }
        });
    }

    private static List<ObjChallengePlayerInfo> AnswerOpponents(long _uid, List<string> _friendIds, int _type)
    {
        List<ServerAccount> _accounts;
        int _code = Server.Instance.GetOpponents(_uid, _friendIds, out _accounts);
        if (_code < -1000)
        {
            Debug.LogError("RequestMatchChallengeList " + _type + " failed " + _code);
            UIManager.instance.HideConnectingUI();
            PlayerListManager.instance.HidePlayerList();
            ShowNetworkError(eType.Internet_Board);
            return null;
        }

        List<ObjChallengePlayerInfo> _list = new List<ObjChallengePlayerInfo>();
        for (int i = 0; i < _accounts.Count; i++)
        {
            ObjChallengePlayerInfo _info = new ObjChallengePlayerInfo();
            _info.mId = _accounts[i].UId.ToString();
            _info.mName = _accounts[i].Name;
            _info.mAvatar = _accounts[i].Face;
            _info.mWinCounter = _accounts[i].Win;
            _info.mLoseCounter = _accounts[i].Lose;
            _list.Add(_info);
        }
        return _list;
    }

    #endregion

    #region Player data

    /// <summary>
    /// Uploads the signed-in account's player data with its best score and best time (seconds) per
    /// map index; the server keeps the better of old and new for the leaderboards.
    /// </summary>
    public static void RequestSyncPlayerData(string _playerData, Dictionary<int, int> _bestScore, Dictionary<int, int> _bestTime)
    {
        long _uid = CurrentUId();
        Dictionary<int, int> _scores = new Dictionary<int, int>(_bestScore);
        Dictionary<int, int> _times = new Dictionary<int, int>(_bestTime);
        NetworkManager.instance.Request(() =>
        {
            int _code = Server.Instance.SetPlayerData(_uid, _playerData, _scores, _times);
            if (_code < -1000)
            {
                Debug.LogError("RequestSyncPlayerData failed " + _code);
            }
        });
    }

    /// <summary>
    /// Loads the signed-in account's data from the server into AccountService and CacheData, then
    /// hides the connecting UI and shows the main UI with the loaded data.
    /// </summary>
    public static void RequestGetPlayerData()
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() =>
        {
            ServerAccount _account;
            int _code = Server.Instance.GetPlayerData(_uid, out _account);
            UIManager.instance.HideConnectingUI();
            if (_code < -1000)
            {
                Debug.LogError("RequestGetPlayerData failed " + _code);
                ShowNetworkError(eType.Internet_Leaderboard);
                return;
            }

            AccountService.Instance.SetAccount(_account);
            if (!string.IsNullOrEmpty(_account.PlayerData))
            {
                CacheData.Instance.LoadPlayerData(_account.PlayerData);
            }
            UIManager.instance.ShowMainUI();
        });
    }

    #endregion
}
