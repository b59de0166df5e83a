using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the challenge the player is in across the scene loads of a turn: the opponent, the
/// challenge id and log, both BOARD scores, the actions of the player's own run and those of the
/// watched replay, and sends the run or the respond result to the server through GameNetwork.
/// </summary>
public class ChallengeManager
{
	/// <summary>
	/// Created lazily on first access; a plain object, so it is kept across scene loads.
	/// </summary>
	private static ChallengeManager s_instance;
	public static ChallengeManager instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance = new ChallengeManager();
			}
			return s_instance;
		}
	}

	private ChallengePlayType mPlayType = ChallengePlayType.eNone;
	private string mOpPlayerId = string.Empty;
	private int mChallengeId;
	private string mChallengeLog = string.Empty;
	private int mMyBoardScore;
	private int mOpBoardScore;
	private bool mRespondSame;
	private bool mLandCrash;
	private bool mReplayAgain;
	private PlayerEnum mReplayPlayerId = PlayerEnum.Cute_Girl;
	private int mReplayPlayerSkinId = 1;

	/// <summary>
	/// The actions of the player's own run (challenge and respond modes), one entry per action in
	/// the order they started.
	/// </summary>
	private List<ObjActionMsgInfo> mMyActionList = new List<ObjActionMsgInfo>();
	/// <summary>
	/// The actions of the replayed run, gathered while the replay plays; kept for the respond run
	/// that follows it.
	/// </summary>
	private List<ObjActionMsgInfo> mReplayActionList = new List<ObjActionMsgInfo>();

	/// <summary>
	/// eStart sends the run as a new challenge to OpPlayerId; eChallenge sends it as the next turn
	/// of ChallengeId; eRespond copies the run of ChallengeId.
	/// </summary>
	public ChallengePlayType PlayType
	{
		get { return mPlayType; }
		set { mPlayType = value; }
	}

	/// <summary>
	/// The opponent's uid.
	/// </summary>
	public string OpPlayerId
	{
		get { return mOpPlayerId; }
		set { mOpPlayerId = value; }
	}

	public int ChallengeId
	{
		get { return mChallengeId; }
		set { mChallengeId = value; }
	}

	/// <summary>
	/// The recorded run of the opponent's last turn, as ReplaySystem parses it.
	/// </summary>
	public string ChallengeLog
	{
		get { return mChallengeLog; }
		set { mChallengeLog = value; }
	}

	/// <summary>
	/// The board row of the challenge being played; null while a new challenge is started.
	/// </summary>
	public ObjBoardItemInfo CurrentChanllengeInfo
	{
		get { return BoardInfoManager.instance.GetCurrentBoardItemInfo(); }
	}

	/// <summary>
	/// BOARD letters of the player and of the opponent, 0 to 5.
	/// </summary>
	public int MyBoardScore
	{
		get { return mMyBoardScore; }
		set { mMyBoardScore = value; }
	}

	public int OpBoardScore
	{
		get { return mOpBoardScore; }
		set { mOpBoardScore = value; }
	}

	/// <summary>
	/// True when the respond run matched every completed action of the replay.
	/// </summary>
	public bool RespondSame
	{
		get { return mRespondSame; }
		set { mRespondSame = value; }
	}

	/// <summary>
	/// True when the player's run ended on a crash landing, so its last action failed.
	/// </summary>
	public bool LandCrash
	{
		get { return mLandCrash; }
		set { mLandCrash = value; }
	}

	/// <summary>
	/// Set by watch-again, so the reloaded replay starts by itself.
	/// </summary>
	public bool ReplayAgain
	{
		get { return mReplayAgain; }
		set { mReplayAgain = value; }
	}

	/// <summary>
	/// Character and skin of the player who recorded the replay.
	/// </summary>
	public PlayerEnum ReplayPlayerId
	{
		get { return mReplayPlayerId; }
		set { mReplayPlayerId = value; }
	}

	public int ReplayPlayerSkinId
	{
		get { return mReplayPlayerSkinId; }
		set { mReplayPlayerSkinId = value; }
	}

	/// <summary>
	/// An action of the player's own run. A start message adds an entry; the completion message
	/// of the same action takes the place of its entry.
	/// </summary>
	public void AddChallengeInfo(ObjActionMsgInfo _info)
	{
		AddActionInfo(mMyActionList, _info);
	}

	/// <summary>
	/// An action of the replayed run, kept the same way as the player's own.
	/// </summary>
	public void AddReplayActionInfo(ObjActionMsgInfo _info)
	{
		AddActionInfo(mReplayActionList, _info);
	}

	private void AddActionInfo(List<ObjActionMsgInfo> _list, ObjActionMsgInfo _info)
	{
		if (_info.mIsComplete)
		{
			// The last unfinished entry of the same action (or roll) is the one completed.
			for (int i = _list.Count - 1; i >= 0; i--)
			{
				ObjActionMsgInfo _entry = _list[i];
				if (!_entry.mIsComplete
					&& _entry.mSpecAction == _info.mSpecAction
					&& _entry.mSpecActionIndex == _info.mSpecActionIndex
					&& _entry.mRollDir == _info.mRollDir
					&& _entry.mRollIndex == _info.mRollIndex)
				{
					// the respond screen's marks on the entry stay with it
					_info.mHitReplayAction = _entry.mHitReplayAction;
					_info.mHitTest = _entry.mHitTest;
					_list[i] = _info;
					return;
				}
			}
		}
		_list.Add(_info);
	}

	/// <summary>
	/// True hands the kept list itself; false a new list of the same entries, which the caller may
	/// shorten.
	/// </summary>
	public List<ObjActionMsgInfo> GetMyActionList(bool _shared)
	{
		if (_shared)
		{
			return mMyActionList;
		}
		return new List<ObjActionMsgInfo>(mMyActionList);
	}

	public List<ObjActionMsgInfo> GetReplayFileActionList(bool _shared)
	{
		if (_shared)
		{
			return mReplayActionList;
		}
		return new List<ObjActionMsgInfo>(mReplayActionList);
	}

	/// <summary>
	/// One flag per action of the player's run, in order: 1 completed, 0 not.
	/// </summary>
	public List<int> GetActionCompleteFlag()
	{
		List<int> _flags = new List<int>();
		for (int i = 0; i < mMyActionList.Count; i++)
		{
			_flags.Add(mMyActionList[i].mIsComplete ? 1 : 0);
		}
		return _flags;
	}

	/// <summary>
	/// Clears the actions of the last run and replay. The challenge itself (id, opponent, log and
	/// scores) is kept for the next scene.
	/// </summary>
	public void CleanData()
	{
		mMyActionList.Clear();
		mReplayActionList.Clear();
		// a respond run without a single action must not keep the last respond's match
		mRespondSame = false;
	}

	/// <summary>
	/// The player missed the copy and takes the next BOARD letter.
	/// </summary>
	public void AddMyBoardScore()
	{
		mMyBoardScore++;
	}

	/// <summary>
	/// Sends the recorded run: a new challenge to OpPlayerId when the play type is eStart,
	/// otherwise the next turn of ChallengeId.
	/// </summary>
	public void SendChallengeData()
	{
		string _log = ReplaySystem.instance.ReplayDataString;
		int _playerId = (int)GameDataManager.instance.CurrentPlayerId;
		int _skinId = GameDataManager.instance.CurrentPlayerSkinId;
		if (mPlayType == ChallengePlayType.eStart)
		{
			GameNetwork.RequestCreateChallenge(mOpPlayerId, _log, _playerId, _skinId);
		}
		else
		{
			GameNetwork.RequestContinueChallenge(mChallengeId, _log, _playerId, _skinId);
		}
	}

	/// <summary>
	/// Reports the respond run of ChallengeId: a give-up ends the challenge as a loss, otherwise
	/// the miss adds a letter on the server too.
	/// </summary>
	public void SendRespondResult(bool _giveUp)
	{
		GameNetwork.RequestRespondResult(mChallengeId, _giveUp);
	}
}
