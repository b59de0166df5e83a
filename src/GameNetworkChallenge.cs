using UnityEngine;
using System.Collections.Generic;
using GameServer;

/// <summary>
/// The challenge requests: the board of open challenges, a new challenge, the next turn, the
/// respond result and the replay of the opponent's last run.
/// </summary>
public static partial class GameNetwork
{
    #region Challenges

    /// <summary>
    /// The open challenges of the signed-in account, handed to BoardInfoManager; the account's
    /// wins and losses come with them. A challenge that the opponent ended since the last request
    /// shows in the board result box, in place of the board.
    /// </summary>
    public static void RequestBoardList()
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() =>
        {
            List<ServerChallenge> _challenges;
            ServerAccount _account;
            ServerChallenge _ended;
            int _code = Server.Instance.GetChallenges(_uid, out _challenges, out _account, out _ended);
            if (_code < -1000)
            {
                Debug.LogError("RequestBoardList failed " + _code);
                UIManager.instance.HideConnectingUI();
                BoardInfoManager.instance.HideBoardInfo();
                ShowNetworkError(eType.Internet_Board);
                return;
            }

            AccountService.Instance.Win = _account.Win;
            AccountService.Instance.Lose = _account.Lose;

            List<ObjBoardItemInfo> _list = new List<ObjBoardItemInfo>();
            for (int i = 0; i < _challenges.Count; i++)
            {
                _list.Add(ToBoardItem(_challenges[i], _uid));
            }
            BoardInfoManager.instance.UpdateBoardList(_list);

            if (_ended != null)
            {
                MessageboxInfo _info = new MessageboxInfo();
                _info.mType = _ended.WinnerUId == _uid ? eType.Win : eType.Lose;
                _info.mInfo = StringFormatter.Format(TextManager.GetInstance().GetText(_info.mType == eType.Win ? 114 : 115),
                    _ended.StarterUId == _uid ? _ended.ChallengerName : _ended.StarterName);
                BoardInfoManager.instance.HideBoardInfo();
                MessageboxManager.instance.ShowBoardResultMessagebox(_info);
            }
        });
    }

    private static ObjBoardItemInfo ToBoardItem(ServerChallenge _challenge, long _uid)
    {
        ObjBoardItemInfo _info = new ObjBoardItemInfo();
        _info.mId = _challenge.Id.ToString();
        _info.mStarterUid = _challenge.StarterUId.ToString();
        _info.mStarterName = _challenge.StarterName;
        _info.mChallengerUid = _challenge.ChallengerUId.ToString();
        _info.mChallengerName = _challenge.ChallengerName;
        _info.mStarterScore = _challenge.StarterScore;
        _info.mChallengerScore = _challenge.ChallengerScore;
        _info.mCounter = _challenge.Counter;
        _info.mCanPlay = _challenge.TurnUId == _uid;
        _info.mLastAddScoreUid = _challenge.LastLetterUId == 0 ? string.Empty : _challenge.LastLetterUId.ToString();
        _info.mLastAddScoreCounter = _challenge.LastLetterCounter;
        return _info;
    }

    /// <summary>
    /// Sends the recorded run as a new challenge to _opUid; the new id becomes ChallengeManager's.
    /// </summary>
    public static void RequestCreateChallenge(string _opUid, string _log, int _playerId, int _skinId)
    {
        long _uid = CurrentUId();
        long _opponent;
        long.TryParse(_opUid, out _opponent);
        NetworkManager.instance.Request(() =>
        {
            int _challengeId;
            int _code = Server.Instance.CreateChallenge(_uid, _opponent, _log, _playerId, _skinId, out _challengeId);
            if (_code < -1000)
            {
                Debug.LogError("RequestCreateChallenge failed " + _code);
                ShowNetworkError(eType.Internet_Board);
                return;
            }
            ChallengeManager.instance.ChallengeId = _challengeId;
        });
    }

    /// <summary>
    /// Sends the recorded run as the next turn of the challenge; the turn passes to the opponent,
    /// and the challenge is no longer in progress.
    /// </summary>
    public static void RequestContinueChallenge(int _challengeId, string _log, int _playerId, int _skinId)
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() =>
        {
            int _code = Server.Instance.ContinueChallenge(_uid, _challengeId, _log, _playerId, _skinId);
            if (_code < -1000)
            {
                Debug.LogError("RequestContinueChallenge failed " + _code);
                ShowNetworkError(eType.Internet_Board);
                return;
            }
            CacheData.Instance.SetChallengeInProgress(0);
        });
    }

    /// <summary>
    /// A missed copy (a letter for the player) or a give-up (the challenge lost); the board row of
    /// the challenge then holds the new letters.
    /// </summary>
    public static void RequestRespondResult(int _challengeId, bool _giveUp)
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() =>
        {
            int _code = Server.Instance.RespondResult(_uid, _challengeId, _giveUp);
            if (_code < -1000)
            {
                Debug.LogError("RequestRespondResult failed " + _code);
                ShowNetworkError(eType.Internet_Board);
                return;
            }
            ServerChallenge _challenge;
            if (Server.Instance.GetChallenge(_uid, _challengeId, out _challenge) >= -1000)
            {
                BoardInfoManager.instance.UpdateBoardItem(ToBoardItem(_challenge, _uid));
            }
        });
    }

    /// <summary>
    /// Fetches the opponent's last run of the challenge with both scores, then loads the challenge
    /// scene to replay it; a challenge whose copy this player already played (in progress) loads
    /// it to set the next trick instead.
    /// </summary>
    public static void RequesGetReplay(int _challengeId)
    {
        long _uid = CurrentUId();
        NetworkManager.instance.Request(() =>
        {
            ServerChallenge _challenge;
            int _code = Server.Instance.GetChallenge(_uid, _challengeId, out _challenge);
            if (_code < -1000)
            {
                Debug.LogError("RequesGetReplay failed " + _code);
                ShowNetworkError(eType.Internet_Board);
                return;
            }

            ChallengeManager _manager = ChallengeManager.instance;
            // A new replay gathers its actions from the start.
            _manager.CleanData();
            _manager.ChallengeLog = _challenge.Log;
            _manager.ReplayPlayerId = (PlayerEnum)_challenge.LogPlayerId;
            _manager.ReplayPlayerSkinId = _challenge.LogSkinId;
            if (_challenge.StarterUId == _uid)
            {
                _manager.MyBoardScore = _challenge.StarterScore;
                _manager.OpBoardScore = _challenge.ChallengerScore;
            }
            else
            {
                _manager.MyBoardScore = _challenge.ChallengerScore;
                _manager.OpBoardScore = _challenge.StarterScore;
            }

            if (CacheData.Instance.PlayerInfo.mChallengeInProgress == _challengeId)
            {
                _manager.PlayType = ChallengePlayType.eChallenge;
                GameDataManager.instance.GameMode = GameModeEnum.Challenge;
            }

            LevelManager.Instance.LoadLevel(Level.Challenge);
            Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
            ObjMsgCenter.instance.UnRegisteAll();
            BoardLevBgm.Static.Play();
        });
    }

    #endregion
}
