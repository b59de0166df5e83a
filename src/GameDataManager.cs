/*
 * Keeps the running state of one play session (score, coins, energy level, elapsed timer, per-jump
 * trick and roll tallies, rail scores and achievement progress) and broadcasts every change
 * through ObjMsgCenter under the string keys declared below. A lazily built singleton copies
 * tuning values from the game property and achievement tables into static fields on first access.
 * A jump runs InAir, then any mix of InAirActiveAction/InAirActionComplete,
 * InAirActiveRoll/InAirRollComplete and per-frame InAirDoRoll calls, and ends in LandFromAir,
 * which totals and commits the jump; DropFromRail commits rail rides. TimeUpdate decays energy
 * while grounded, GameTimerUpdate ticks the clock, and NoteGameEnd turns the totals into stars,
 * coin rewards and saved records.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDataManager : BaseDataManager
{
    /// <summary>
    /// Assigned only inside the instance getter when the singleton is first built; Reset checks it
    /// for null, but every Notify call elsewhere assumes it is already set.
    /// </summary>
    private static ObjMsgCenter msgCenter = null;

    //数据
    private static GameDataManager s_Instance = null;
    /// <summary>
    /// First access creates the object, takes the message center, makes sure the game property
    /// table is loaded, then copies tuning values and achievement targets into static fields. Later
    /// accesses return the cached object without reading the tables again, so those statics hold
    /// whatever the tables contained at that first access.
    /// </summary>
    public static GameDataManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new GameDataManager();
                msgCenter = ObjMsgCenter.instance;

                // The property table is loaded on demand here so the reads below never run against
                // a null table.
                if (ClientTableDataManager.Instance.m_TableGameProperty == null)
                {
                    ClientTableDataManager.Instance.InitGameProperty();
                }

                mAirLandCrash = ClientTableDataManager.Instance.m_TableGameProperty.AirLandCrash;
                mOnRailScoreParam1 = ClientTableDataManager.Instance.m_TableGameProperty.OnRailParam1;
                mOnRailScoreParam2 = ClientTableDataManager.Instance.m_TableGameProperty.OnRailParam2;
                mOnRailScoreParam3 = ClientTableDataManager.Instance.m_TableGameProperty.OnRailParam3;
                mScore2Power = ClientTableDataManager.Instance.m_TableGameProperty.Score2Power;

                mRollSlowDown = ClientTableDataManager.Instance.m_TableGameProperty.RollSlowDown;

                // Each achievement row supplies mValue1 as a threshold (energy level, score, or
                // angle) and mValue2 as a required count or duration; the int casts drop any
                // fractional part. The two eOnFire timers keep mValue2 as a float because they are
                // compared with float counters.
                mEnergyKeepLev_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eOnFire).mValue1;
                mEnergyKeepTimer_Achi = ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eOnFire).mValue2;

                mEnergyKeepLev2_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eOnFire2).mValue1;
                mEnergyKeepTimer2_Achi = ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eOnFire2).mValue2;

                mTrickRote_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eBestPerformance).mValue1;
                mTrickTimes_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eBestPerformance).mValue2;

                mNonStopRote_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eNonStop).mValue1;
                mNonStopTimes_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eNonStop).mValue2;
                
                mNonStopRote2_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eNonStop2).mValue1;
                mNonStopTimes2_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eNonStop2).mValue2;

                mStayRailRote_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eRailWalker).mValue1;
                mStayRailTimes_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eRailWalker).mValue2;

                mFliperTimes_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eFliper).mValue1;

                mEverythingRote_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eEverything).mValue1;
                mEverythingTimes_Achi = (int)ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eEverything).mValue2;
            }
            return s_Instance;
        }
    }

    //持久数据

    //当前玩家ID
    private PlayerEnum mCurrentPlayerId = PlayerEnum.Cute_Girl;

    //当前玩家皮肤ID
    private int mCurrentSkinId = 1;

    //当前装备ID
    private int mCurrentSingleEquip = 1;
    /// <summary>
    /// Reset puts mCurrentSkinId and mCurrentSingleEquip back to their defaults but leaves this
    /// field untouched.
    /// </summary>
    private int mCurrentDoubleEquip = 11;

    public int MapID
    {
        get { return mCurrentMapID; }
        set { mCurrentMapID = value; }
    }

    public ShowEnum ShowType
    {
        get { return mShowType; }
        set { mShowType = value; }
    }

    public GameModeEnum GameMode
    {
        get { return mGamemode; }
        set { mGamemode = value; }
    }

    public PlayerEnum CurrentPlayerId
    {
        // The getter reads the persisted value from CacheData rather than mCurrentPlayerId, so the
        // private field is only ever written, and a value set here is seen through CacheData.
        get { return (PlayerEnum)CacheData.Instance.GetCurrentCharacterId(); }
        set
        {
            mCurrentPlayerId = value;
            CacheData.Instance.UpdateCharacterId((int)mCurrentPlayerId);
        }
    }

    public int CurrentPlayerSkinId
    {
        // Same pattern as CurrentPlayerId: reads come from CacheData and the setter writes both
        // the field and the cache.
        get { return CacheData.Instance.GetCurrentCharacterSkinId(); }
        set
        {
            mCurrentSkinId = value;
            CacheData.Instance.UpdateCharacterSkinId(mCurrentSkinId);
        }
    }

    public int CurrentSingleEquipId
    {
        get { return CacheData.Instance.GetCurrentSingleSkiId(); }
        set
        {
            mCurrentSingleEquip = value;
            CacheData.Instance.UpdateSingleSkiId(mCurrentSingleEquip);
        }
    }

    public int CurrentDoubleEquipId
    {
        get { return CacheData.Instance.GetCurrentDoubleSkiId(); }
        set
        {
            mCurrentDoubleEquip = value;
            CacheData.Instance.UpdateDoubleSkiId(mCurrentDoubleEquip);
        }
    }

    //当前分数
    private int mCurrentScore = 0;

    //当前得到金币数
    private int mCurrentCoin = 0;

    //当前活力值
    private float mCurrentEnergy = 0;

    //时间计时器
    private float mGameTimer = -1f;

    /// <summary>
    /// Multiplier applied to a jump's total when the landing fails, for example 200 points times
    /// 0.5 gives 100.
    /// </summary>
    private static float mAirLandCrash;
    private static float mOnRailScoreParam1;
    private static float mOnRailScoreParam2;
    private static float mOnRailScoreParam3;
    /// <summary>
    /// Converts score into energy: LandFromAir adds floor(mScore2Power * jump score) and
    /// DropFromRail adds mScore2Power * rail score unrounded.
    /// </summary>
    private static float mScore2Power;

    //能量提升字典
    private TableEnergyInfo.ObjEnergyConfigInfo mEnergyInfo = null;

    //空中计分

    //当前空中得分
    private int mInAirSocre = 0;

    // 当前空中行为得分
    private int mInAirActionSocre = 0;

    //当前空中翻滚得分
    private int mInAirRollSocre = 0;

    //combo计数器
    private int mComboCounter = 0;

    //成就计数
    private int mAchiComboCounter = 0;

    //成就计算水平翻滚累计
    private float mAchiHRollValue = 0f;

    //成就计算上下翻滚累计
    private float mAchiVRollValue = 0f;

    /// <summary>
    /// Roll angle gathered since the last roll bonus was paid; InAirActiveRoll and each bonus
    /// payout set both back to zero.
    /// </summary>
    private float mInairHRollForActionPlus = 0;
    private float mInairVRollForActionPlus = 0;

    /// <summary>
    /// Shared roll progress object returned by reference from InAirDoRoll and GetCurrentRollInfo,
    /// so callers see later changes; ResetRollInfo drops it and InAirDoRoll creates a new one on
    /// demand.
    /// </summary>
    private ObjRollInfo rollInfo = null;

    //成就计算1
    private float mCurEnergyKeepTimer_Achi = 0;
    /// <summary>
    /// Compared with == against a counter that GameTimerUpdate raises by exactly 1, so only a
    /// whole-number target can ever match.
    /// </summary>
    private static float mEnergyKeepTimer_Achi;
    private static int mEnergyKeepLev_Achi;

    //成就计算2
    private float mCurEnergyKeepTimer2_Achi = 0;
    private static float mEnergyKeepTimer2_Achi;
    private static int mEnergyKeepLev2_Achi;

    //成就计算3
    private int mCurTrickTimes_Achi = 0;
    private static int mTrickRote_Achi;
    private static int mTrickTimes_Achi;

    //成就计算4
    private int mCurNonStopTimes_Achi = 0;
    private static int mNonStopRote_Achi;
    private static int mNonStopTimes_Achi;

    //成就计算5
    private int mCurNonStopTimes2_Achi = 0;
    private static int mNonStopRote2_Achi;
    private static int mNonStopTimes2_Achi;

    //成就计算7
    private int mCurStayRailTimes_Achi = 0;
    private static int mStayRailRote_Achi;
    private static int mStayRailTimes_Achi;
    /// <summary>
    /// Rail seconds summed on map 3 across the whole run; only Reset clears it.
    /// </summary>
    private float mAchiStayRailTime = 0f;

    //成就计算8
    private int mCurJumpTimes_Achi = 0;
    private int mCurRailTimes_Achi = 0;
    /// <summary>
    /// Set when the jump and rail counters for eEverything reach their targets; SetRateByScore
    /// grants the achievement once both are true and then clears both.
    /// </summary>
    private bool mJumpTime = false;
    private bool mRailTime = false;
    private static int mEverythingRote_Achi;
    private static int mEverythingTimes_Achi;

    //成就计算9
    private int mCurFliperTimes_Achi = 0;
    private static int mFliperTimes_Achi;


    //成就计算6
    private bool mAchi = false;

    //当前地图ID
    private int mCurrentMapID = 1;

    //游戏模式
    private GameModeEnum mGamemode = GameModeEnum.None;
    private ShowEnum mShowType = ShowEnum.None;

    //空中行为类型
    private InAirActionEnum mCurrentInAirAction = InAirActionEnum.None;

    //空中行为信息
    private TableInAirAction.ObjInAirAction mInAirActionInfo = null;

    private static float mRollSlowDown;
    /// <summary>
    /// Roll-speed factor that starts at 1, is set back to 1 on every fresh input, and drifts toward
    /// mRollSlowDown each frame in InAirDoRoll.
    /// </summary>
    private float mCurrentRollSlowDown = 1f;

    /// <summary>
    /// Interval timer between automatic energy deductions in TimeUpdate; neither Reset nor leaving
    /// the ground clears it.
    /// </summary>
    private float mEnegryTimer = 0f;
    /// <summary>
    /// Grace period since the last scoring or rolling event; any landing, rail drop, roll frame or
    /// slider call sets it to 0, delaying decay.
    /// </summary>
    private float mEnergyKeepTimer = 0f;

    /// <summary>
    /// Set by NoteCrashAddTime and consumed once by AddTime, so a crash penalty is added to the
    /// timer at most once per notice.
    /// </summary>
    private bool mCrashAddTime = false;

    //log需要
    private RollDirection mPreDir = RollDirection.None;
    private int mFlipCounter = 0;
    private int mHRollCounter = 0;

    /// <summary>
    /// Listener keys for ObjMsgCenter; subscribers must register under these exact strings,
    /// including their case.
    /// </summary>
    public static string MSG_GAME_START = "msg_game_start";
    public static string MSG_SCORE_CHANGE = "msg_score_change";
    public static string MSG_ENERGY_CHANGE = "msg_energy_change";
    public static string MSG_UPDATE_TIME = "msg_update_time";

    public static string MSG_INAIR_ACTION = "MSG_INAIR_ACTION";
    public static string MSG_SHOW_RATE = "MSG_SHOW_RATE";
    public static string MSG_SHOW_COMBO_INFO = "MSG_SHOW_COMBO_INFO";
    public static string MSG_SHOW_ACTION_SCORE = "MSG_SHOW_ACTION_SCORE";
    public static string MSG_SHOW_TIME_PLUS = "MSG_SHOW_TIME_PLUS";

    public static string MSG_GAME_END_SHOW_RESULT = "MSG_GAME_END_SHOW_RESULT";
    public static string MSG_GAME_END_SHOW_ACHIEVEMENT = "MSG_GAME_END_SHOW_ACHIEVEMENT";
    public static string MSG_NOTE_JUMP_EVALUATE = "MSG_NOTE_JUMP_EVALUATE";

    public static string MSG_CAPTURE_COIN = "MSG_CAPTURE_COIN";


    public static string MSG_SHOW_SCENE = "MSG_SHOW_SCENE";
    public static string MSG_HIDE_SCENE = "MSG_HIDE_SCENE";

    public static string MSG_HIDE_ACTION_INFO = "MSG_HIDE_ACTION_INFO";
    

	/// <summary>
	/// Non-zero only in Speed mode and once an energy level row has been looked up.
	/// </summary>
	public float SpeedBuffByEnergy
	{
		get
		{
			if (mEnergyInfo != null && GameMode == GameModeEnum.Speed)
			{
				return mEnergyInfo.mSpeedBuff;
			}
			else
			{
				return 0f;
			}
		}
	}

    /// <summary>
    /// Clears per-run counters, timers and achievement progress, then removes every message
    /// listener, so UI that wants notifications has to register again after this call. Map, game
    /// mode, show type, double equip, the current roll object and the decay interval timer carry
    /// over unchanged.
    /// </summary>
    public override void Reset()
    {
        mCrashAddTime = false;
        mEnergyInfo = null;
        //时间计时器
        mGameTimer = -1f;
        mEnergyKeepTimer = 0f;

        mFlipCounter = 0;
        mHRollCounter = 0;

        mCurrentSkinId = 1;
        mCurrentSingleEquip = 1;

        mCurrentScore = 0;
        mCurrentEnergy = 0;
        mCurrentCoin = 0;
        mComboCounter = 0;
        mInAirSocre = 0;

        mCurTrickTimes_Achi = 0;
        mCurNonStopTimes_Achi = 0;
        mCurNonStopTimes2_Achi = 0;
        mCurEnergyKeepTimer_Achi = 0;
        mCurEnergyKeepTimer2_Achi = 0;
        mAchi = false;
        mCurStayRailTimes_Achi = 0;
        mCurFliperTimes_Achi = 0;

        mAchiVRollValue = 0f;
        mAchiHRollValue = 0f;
        mAchiComboCounter = 0;
        mAchiStayRailTime = 0f;

        mCurJumpTimes_Achi = 0;
        mCurRailTimes_Achi = 0;
        mJumpTime = false;
        mRailTime = false;

        if (msgCenter != null)
        {
            msgCenter.UnRegisteAll();
        }
    }

	/// <summary>
	/// Called at take-off: clears the per-jump counters and loads the table row for action None (id
	/// 0) so InAirDoRoll has an action score to work with before any special action starts.
	/// </summary>
	public void InAir()
	{
        mPreDir = RollDirection.None;

        mFlipCounter = 0;
        mHRollCounter = 0;

        mInAirSocre = 0;
	    mInAirActionSocre = 0;
	    mInAirRollSocre = 0;

        mComboCounter = 0;

        mCurrentInAirAction = InAirActionEnum.None;
        // Calling with action None means mInAirActionInfo describes the neutral jump until a
        // special action replaces it.
        mInAirActionInfo = ClientTableDataManager.Instance.GetInAirActionInfoById((int)mCurrentInAirAction);
	}

    /// <summary>
    /// Starts a special action: stores it and its table row, then builds an in-progress message,
    /// files it with ChallengeManager in challenge or replay modes, and broadcasts it.
    /// </summary>
    public void InAirActiveAction(InAirActionEnum _action, int _specActionIndex)
    {
        mCurrentInAirAction = _action;

        mInAirActionInfo = ClientTableDataManager.Instance.GetInAirActionInfoById((int)mCurrentInAirAction);

        //Log
        ObjActionMsgInfo _msgInfo = new ObjActionMsgInfo();
        _msgInfo.mIsComplete = false;
        _msgInfo.mRollIndex = -1;
        _msgInfo.mRollDir = RollDirection.None;
        _msgInfo.mSpecActionIndex = _specActionIndex;
        _msgInfo.mSpecAction = _action;
        // When the row is missing only an error is logged and the message goes out with its names
        // left unset.
        if (mInAirActionInfo != null)
        {
            // Recorded modes prefix the display name with the numeric action id and store the id
            // alone as the action name.
            if (GameMode == GameModeEnum.Replay
                || GameMode == GameModeEnum.Challenge
                || GameMode == GameModeEnum.ChallengeRespond)
            {
                _msgInfo.mMsgName = mInAirActionInfo.mActionId + ":" + GetAActionNameById();
                _msgInfo.mActionName = mInAirActionInfo.mActionId.ToString();
            }
            else
            {
                _msgInfo.mMsgName = GetAActionNameById();
            }
        }
        else
        {
            Debug.LogError("---inAirActionInfo is null--");
        }

        if (GameMode == GameModeEnum.Challenge
            || GameMode == GameModeEnum.ChallengeRespond)
        {
            ChallengeManager.instance.AddChallengeInfo(_msgInfo);
        }

        if (GameMode == GameModeEnum.Replay)
        {
            ChallengeManager.instance.AddReplayActionInfo(_msgInfo);
        }

        //通知
        msgCenter.Notify(MSG_INAIR_ACTION, _msgInfo);
    }

    /// <summary>
    /// Finishes a special action: reloads the row for _action, logs and broadcasts a completed
    /// message, adds the action's score and one combo step, and finally clears the current action
    /// to None. The name comes from GetAActionNameById, which uses mCurrentInAirAction as it still
    /// stands before that clearing.
    /// </summary>
    public void InAirActionComplete(InAirActionEnum _action, int _specActionIndex)
    {
        //Log
        ObjActionMsgInfo _msgInfo = new ObjActionMsgInfo();
        _msgInfo.mIsComplete = true;
        _msgInfo.mRollIndex = -1;
        _msgInfo.mRollDir = RollDirection.None;
        _msgInfo.mSpecActionIndex = _specActionIndex;
        _msgInfo.mSpecAction = _action;

        mInAirActionInfo = ClientTableDataManager.Instance.GetInAirActionInfoById((int)_action);

        if (GameMode == GameModeEnum.Replay
            || GameMode == GameModeEnum.Challenge
            || GameMode == GameModeEnum.ChallengeRespond)
        {
            _msgInfo.mMsgName = mInAirActionInfo.mActionId + ":" + GetAActionNameById();
            _msgInfo.mActionName = mInAirActionInfo.mActionId.ToString();
        }
        else
        {
            _msgInfo.mMsgName = GetAActionNameById();
        }

        if (GameMode == GameModeEnum.Challenge
            || GameMode == GameModeEnum.ChallengeRespond)
        {
            ChallengeManager.instance.AddChallengeInfo(_msgInfo);
        }

        if (GameMode == GameModeEnum.Replay)
        {
            ChallengeManager.instance.AddReplayActionInfo(_msgInfo);
        }

        //通知
        msgCenter.Notify(MSG_INAIR_ACTION, _msgInfo);

        // mComboCounter is per jump, while mAchiComboCounter keeps counting across every jump
        // until Reset.
        mInAirActionSocre += mInAirActionInfo.mScore;
        mComboCounter++;
        mAchiComboCounter++;

        // eAirForce on map 2 is reported on every completed action once the run-wide count reaches
        // mValue1.
        if (mCurrentMapID == 2 && mAchiComboCounter >= ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eAirForce).mValue1)
        {
            AchievementManager.instance.UpdateAchievement(AchievementEnum.eAirForce, 1);
        }

        mCurrentInAirAction = InAirActionEnum.None;
    }

    /// <summary>
    /// Begins a roll: the bonus angle accumulators restart, and the name is built from the repeat
    /// counters before this roll is counted.
    /// </summary>
    public void InAirActiveRoll(RollDirection _mDir, int _rollIndex)
    {
        mInairHRollForActionPlus = 0;
        mInairVRollForActionPlus = 0;

        ObjActionMsgInfo _msgInfo = new ObjActionMsgInfo();
        _msgInfo.mIsComplete = false;
        _msgInfo.mRollDir = _mDir;
        _msgInfo.mRollIndex = _rollIndex;
        _msgInfo.mSpecActionIndex = -1;
        _msgInfo.mSpecAction = InAirActionEnum.None;

        _msgInfo.mMsgName = ClientTableDataManager.Instance.GetRollActionNameByDir((int)_mDir, mHRollCounter, mFlipCounter);
        _msgInfo.mActionName = _msgInfo.mMsgName;

        if (GameMode == GameModeEnum.Challenge
            || GameMode == GameModeEnum.ChallengeRespond)
        {
            ChallengeManager.instance.AddChallengeInfo(_msgInfo);
        }

        if (GameMode == GameModeEnum.Replay)
        {
            ChallengeManager.instance.AddReplayActionInfo(_msgInfo);
        }

        //通知
        msgCenter.Notify(MSG_INAIR_ACTION, _msgInfo);
    }

    /// <summary>
    /// Counts repeats of the same direction to name the roll. Example after InAir: Left, Left, Top
    /// gives mHRollCounter 1, then 2 (marked as a repeat), then on the change to Top both counters
    /// become 1. Directions outside the listed ones raise neither counter, but every call adds a
    /// combo step.
    /// </summary>
    public void InAirRollComplete(RollDirection _mDir, int _rollIndex)
    {
        if (mPreDir == RollDirection.None)
        {
            mPreDir = _mDir;
        }

        if (mPreDir == _mDir)
        {
            if (_mDir == RollDirection.Left || _mDir == RollDirection.Right)
            {
                mHRollCounter++;
            }
            else if (_mDir == RollDirection.Top
                || _mDir == RollDirection.Down
                || _mDir == RollDirection.TopRight
                || _mDir == RollDirection.TopLeft
                || _mDir == RollDirection.DownLeft
                || _mDir == RollDirection.DownRight)
            {
                mFlipCounter++;
            }
        }
        else
        {
            // A change of direction restarts both counters, not just the one for the new
            // direction's axis.
            mFlipCounter = 1;
            mHRollCounter = 1;
        }

        mPreDir = _mDir;
        mComboCounter++;

        ObjActionMsgInfo _msgInfo = new ObjActionMsgInfo();
        _msgInfo.mIsComplete = true;
        _msgInfo.mRollDir = _mDir;
        _msgInfo.mRollIndex = _rollIndex;
        _msgInfo.mSpecActionIndex = -1;
        _msgInfo.mSpecAction = InAirActionEnum.None;
        _msgInfo.mMsgName = ClientTableDataManager.Instance.GetRollActionNameByDir((int)_mDir, mHRollCounter, mFlipCounter);

        // Marks the message as a repeat of the last shown roll, so listeners can treat it as a
        // second of the same kind.
        if (mHRollCounter > 1 || mFlipCounter > 1)
        {
            _msgInfo.mSameMsg = true;
        }
        else
        {
            _msgInfo.mSameMsg = false;
        }
        _msgInfo.mActionName = _msgInfo.mMsgName;

        if (GameMode == GameModeEnum.Challenge
            || GameMode == GameModeEnum.ChallengeRespond)
        {
            ChallengeManager.instance.AddChallengeInfo(_msgInfo);
        }

        if (GameMode == GameModeEnum.Replay)
        {
            ChallengeManager.instance.AddReplayActionInfo(_msgInfo);
        }

        //通知
        msgCenter.Notify(MSG_INAIR_ACTION, _msgInfo);
    }

    //空中翻滚
    public ObjRollInfo GetCurrentRollInfo()
    {
        return rollInfo;
    }


    /// <summary>
    /// Called each frame while rolling with this frame's vertical and horizontal angle deltas. It
    /// classifies the roll as horizontal (Left/Right), vertical (Top/Down) or any other direction,
    /// slows a nearly finished roll when no new input arrives, pays angle bonuses, and marks
    /// horizontal roll or flip completion in the shared rollInfo.
    /// </summary>
    public ObjRollInfo InAirDoRoll(float _vRoll, float _hRoll, RollDirection _dir, bool _noNewCommand)
    {
        if (_noNewCommand == false)
        {
            mCurrentRollSlowDown = 1f;
        }

        if (rollInfo == null)
        {
            rollInfo = new ObjRollInfo();
        }


        int _type = 0;//1表示水平，2表示竖直，3表示斜
        if (_dir == RollDirection.Left || _dir == RollDirection.Right)
        {
            _type = 1;
        }
        else if (_dir == RollDirection.Top || _dir == RollDirection.Down)
        {
            _type = 2;
        }
        else
        {
            _type = 3;
        }

        // Frame-rate based drift: with mRollSlowDown 0.5 and deltaTime 0.02 the factor goes from 1
        // to 0.99 in one frame.
        mCurrentRollSlowDown = Mathf.Lerp(mCurrentRollSlowDown, mRollSlowDown, Time.deltaTime);

        // Replays skip the slowdown so recorded angle deltas are used as they are.
        if (mGamemode != GameModeEnum.Replay)
        {
            if (rollInfo.mHRollAlmost && _noNewCommand)
            {
                _hRoll *= mCurrentRollSlowDown;
            }

            if (rollInfo.mFlipAlmost && _noNewCommand)
            {
                _vRoll *= mCurrentRollSlowDown;
            }
        }

        // The roll row depends on both the roll type and the current special action, so rolling
        // during an action uses that action's thresholds.
        TableInAirRoll.ObjInAirRollInfo _rollMsgInfo = ClientTableDataManager.Instance.GetInAirRollInfo(_type, (int)mCurrentInAirAction);

        if (_rollMsgInfo != null)
        {
            mEnergyKeepTimer = 0f;
            mInairHRollForActionPlus += _hRoll;
            mInairVRollForActionPlus += _vRoll;
            int _plusScore = 0;

            // A bonus of ceil(mPlusScoreRate * action score) is paid each time the accumulated
            // angle on the roll's axis reaches mActionPlusMinAngle; rate 0.25 on a 10 point action
            // pays 3. Diagonal rolls qualify on either axis.
            if (_type == 1)
            {
                if (Mathf.Abs(mInairHRollForActionPlus) >= _rollMsgInfo.mActionPlusMinAngle)
                {
                    _plusScore = Mathf.CeilToInt(_rollMsgInfo.mPlusScoreRate * mInAirActionInfo.mScore);
                    mInAirRollSocre += _plusScore;
                    mInairHRollForActionPlus = 0;
                    mInairVRollForActionPlus = 0;
                }
            }
            else if (_type == 2)
            {
                if (Mathf.Abs(mInairVRollForActionPlus) >= _rollMsgInfo.mActionPlusMinAngle)
                {
                    _plusScore = Mathf.CeilToInt(_rollMsgInfo.mPlusScoreRate * mInAirActionInfo.mScore);
                    mInAirRollSocre += _plusScore;
                    mInairHRollForActionPlus = 0;
                    mInairVRollForActionPlus = 0;
                }
            }
            else
            {
                if (Mathf.Abs(mInairHRollForActionPlus) >= _rollMsgInfo.mActionPlusMinAngle || Mathf.Abs(mInairVRollForActionPlus) >= _rollMsgInfo.mActionPlusMinAngle)
                {
                    _plusScore = Mathf.CeilToInt(_rollMsgInfo.mPlusScoreRate * mInAirActionInfo.mScore);
                    mInAirRollSocre += _plusScore;
                    mInairHRollForActionPlus = 0;
                    mInairVRollForActionPlus = 0;
                }
            }

            // These totals carry across frames; once either reaches mMinAngle in either sign, the
            // roll or flip is marked complete and its total starts over from 0.
            rollInfo.mInAirHRollValue += _hRoll;
            rollInfo.mInAirFlipValue += _vRoll;
            float _slowAngle = ClientTableDataManager.Instance.m_TableGameProperty.RollSlowAngle;

            if (rollInfo.mInAirHRollValue >= _rollMsgInfo.mMinAngle || -1f * rollInfo.mInAirHRollValue >= _rollMsgInfo.mMinAngle)
            {
                rollInfo.mHRollComplete = true;
                // Horizontal progress adds the absolute angle truncated to an int, for example
                // 362.7 degrees adds 362, while flips below add 1 per completed flip.
                mAchiHRollValue += Mathf.Abs((int)rollInfo.mInAirHRollValue);
                if (mCurrentMapID == 2 && mAchiHRollValue >= ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eSpinner).mValue1)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eSpinner, 1);
                }
                rollInfo.mInAirHRollValue = 0;
            }

            // Almost flags turn on within RollSlowAngle of mMinAngle and enable the slowdown
            // above; nothing in this class sets them back to false, only discarding the object
            // through ResetRollInfo does.
            if (rollInfo.mInAirHRollValue >= _rollMsgInfo.mMinAngle - _slowAngle || -1f * rollInfo.mInAirHRollValue >= _rollMsgInfo.mMinAngle - _slowAngle)
            {
                rollInfo.mHRollAlmost = true;
            }

            if (rollInfo.mInAirFlipValue >= _rollMsgInfo.mMinAngle || -1f * rollInfo.mInAirFlipValue >= _rollMsgInfo.mMinAngle)
            {
                rollInfo.mFlipComplete = true;
                mAchiVRollValue++;
                // eFliper uses the flip count cached at startup and is reported on every completed
                // flip on map 3 once that count is reached.
                if (mCurrentMapID == 3 && mAchiVRollValue >= mFliperTimes_Achi)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eFliper, 1);
                }
                rollInfo.mInAirFlipValue = 0;
            }

            if (rollInfo.mInAirFlipValue >= _rollMsgInfo.mMinAngle - _slowAngle || -1f * rollInfo.mInAirFlipValue >= _rollMsgInfo.mMinAngle - _slowAngle)
            {
                rollInfo.mFlipAlmost = true;
            }
        }
        else
        {
            Debug.LogError("------null!!!!!------");
        }

        return rollInfo;
    }

    public void ResetRollInfo()
    {
        rollInfo = null;
    }

    /// <summary>
    /// Applies a pending crash penalty once; since the timer counts up, the added seconds raise the
    /// elapsed time.
    /// </summary>
    public void AddTime()
    {
        if (mCrashAddTime == true)
        {
            mCrashAddTime = false;
            int _addTime = ClientTableDataManager.Instance.m_TableGameProperty.CrashAddSeconds;
            mGameTimer += _addTime;
        }
    }

    /// <summary>
    /// Only flags the penalty and shows it; the seconds reach the timer when AddTime is called.
    /// </summary>
    private void NoteCrashAddTime()
    {
        mCrashAddTime = true;
        int _addTime = ClientTableDataManager.Instance.m_TableGameProperty.CrashAddSeconds;
        msgCenter.Notify(MSG_SHOW_TIME_PLUS, _addTime);
    }

    //撞到障碍
    public void CrashByDucking()
    {
        if (mGamemode == GameModeEnum.Speed)
        {
            NoteCrashAddTime();
        }

        // The deduction uses the level the player was in before the crash, then the level is
        // looked up again for the lowered energy; clamping at zero happens in NoteEnergyChange
        // after that second lookup.
        mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);
        mCurrentEnergy -= mEnergyInfo.mCrashdeduct;
        mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);
        Debug.LogError("-------mEnergyInfo.mCrashdeduct-----:" + mEnergyInfo.mCrashdeduct);
        NoteEnergyChange();
    }

    //落到地面
    public void LandFromAir(bool _success)
    {
        msgCenter.Notify(MSG_HIDE_ACTION_INFO, null);

        if (mGamemode == GameModeEnum.Speed && !_success)
        {
            NoteCrashAddTime();
        }

        TutorialManager.instance.UpdateInairTutorialAndLand();

        // While the tutorial check fails, the method returns here after hiding the action info and
        // noting any crash time, leaving the jump score and combo count unused.
        if (!TutorialManager.instance.IsInairTutorialAndLand())
        {
            return;
        }

        mEnergyKeepTimer = 0f;

        int _combpScore = ClientTableDataManager.Instance.GetInAirActionComboScore(mComboCounter);

        //起跳基础分
        TableInAirAction.ObjInAirAction _inAirActionInfo0 = ClientTableDataManager.Instance.GetInAirActionInfoById(0);
        // If there is no row for action 0, the base is whatever mInAirSocre already held, which
        // InAir and the end of this method set to 0.
        if (_inAirActionInfo0 != null)
        {
            mInAirSocre = _inAirActionInfo0.mScore;
        }

        mInAirSocre += mInAirActionSocre;
        mInAirSocre += mInAirRollSocre;
        mInAirSocre += _combpScore;

        if (_success == false)
        {
            mInAirSocre = Mathf.FloorToInt(mInAirSocre * mAirLandCrash);
            mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);
            mCurrentEnergy -= mEnergyInfo.mCrashdeduct;

            if (mCurrentEnergy < 0)
            {
                mCurrentEnergy = 0;
            }

            mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);
        }
        else
        {
            mCurrentEnergy += Mathf.FloorToInt(mScore2Power * mInAirSocre);
            mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);
        }

        if (mEnergyInfo.mScoreBuff > 1 && GameMode == GameModeEnum.Score)
        {
            mInAirSocre = Mathf.FloorToInt(mInAirSocre * mEnergyInfo.mScoreBuff);
        }

        //抛出空中得分通知
        ObjAddScoreInfo _info = new ObjAddScoreInfo();
        _info.mAirAction = true;
        _info.mComboCounter = mComboCounter;
        _info.mOnSliderTime = 0;
        _info.mScore = mInAirSocre;

        //成就统计

        if (mCurrentMapID == 1 && mInAirSocre >= ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eSupperJumper).mValue1)
        {
            AchievementManager.instance.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        }

        if (mCurrentMapID == 4 && mInAirSocre >= ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eSupperJumper2).mValue1)
        {
            AchievementManager.instance.UpdateAchievement(AchievementEnum.eSupperJumper2, 1);
        }

        // eEverything counts jumps on map 4 with ==, so the jump flag is set exactly when the
        // count reaches the target and not again on later jumps.
        if (_success == true && mCurrentMapID == 4 && mInAirSocre >= mEverythingRote_Achi)
        {
            mCurJumpTimes_Achi++;
            if (mCurJumpTimes_Achi == mEverythingTimes_Achi)
            {
                mJumpTime = true;
            }
        }

        msgCenter.Notify(MSG_SHOW_COMBO_INFO, _info); 

        // In replay the voice follows the recorded character rather than the local selection.
        PlayerEnum pID = CurrentPlayerId;
        if (GameMode == GameModeEnum.Replay)
        {
            pID = ChallengeManager.instance.ReplayPlayerId;
        }
        // The happy voice plays only for a successful landing whose score maps to a named rate.
        if (!string.IsNullOrEmpty(ClientTableDataManager.Instance.GetRateNameByScore(mInAirSocre)) && mInAirSocre >= 0)
        {
            if (_success)
            {
                if (pID == PlayerEnum.Cute_Girl)
                {
                    SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_01_HAPPY);
                }
                else if (pID == PlayerEnum.Bruno)
                {
                    SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_02_HAPPY);
                }
                else if (pID == PlayerEnum.Robot)
                {
                    SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_03_HAPPY);
                }
                else if (pID == PlayerEnum.Panda)
                {
                    SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_04_HAPPY);
                }
            }
        }

        //更新分数
        mCurrentScore += mInAirSocre;
        // Rating must run after mJumpTime may have been set above, since SetRateByScore checks the
        // eEverything flags.
        SetRateByScore(mInAirSocre, _success);
        SetActionScore(mInAirSocre);
        //同志外界改变事件
        NoteScoreChange();

        //同知外界活力值改变
        NoteEnergyChange();

        // Only the combo count and jump total are cleared here; action and roll subtotals stay
        // until the next InAir.
        mComboCounter = 0;
        mInAirSocre = 0;
    }

    //计算评级
    private void SetRateByScore(int _score, bool _success)
    {
        string _ret = ClientTableDataManager.Instance.GetRateNameByScore(_score);

        if (_success)
        {
            //成就 eBestPerformance
            if (mCurrentMapID == 1)
            {
                if (_score >= mTrickRote_Achi)
                {
                    mCurTrickTimes_Achi++;
                    if (mCurTrickTimes_Achi == mTrickTimes_Achi)
                    {
                        mCurTrickTimes_Achi = 0;
                        AchievementManager.instance.UpdateAchievement(AchievementEnum.eBestPerformance, 1);
                    }
                }
                else
                {
                    if (mCurTrickTimes_Achi > 0)
                    {
                        mCurTrickTimes_Achi = 0;
                    }
                }
            }

            //成就 eNonStop
            if (mCurrentMapID == 2)
            {
                if (_score >= mNonStopRote_Achi)
                {
                    mCurNonStopTimes_Achi++;
                    if (mCurNonStopTimes_Achi == mNonStopTimes_Achi)
                    {
                        mCurNonStopTimes_Achi = 0;
                        AchievementManager.instance.UpdateAchievement(AchievementEnum.eNonStop, 1);
                    }
                }
            }

            //成就 eNonStop2
            if (mCurrentMapID == 5)
            {
                if (_score >= mNonStopRote2_Achi)
                {
                    mCurNonStopTimes2_Achi++;
                    if (mCurNonStopTimes2_Achi == mNonStopTimes2_Achi)
                    {
                        mCurNonStopTimes2_Achi = 0;
                        AchievementManager.instance.UpdateAchievement(AchievementEnum.eNonStop2, 1);
                    }
                }
            }

            //显示评级
            msgCenter.Notify(MSG_SHOW_RATE, _ret);
        }
        else
        {
            msgCenter.Notify(MSG_SHOW_RATE, "Wipeout");
        }

        //成就 eEverything
        if (mCurrentMapID == 4)
        {
            if (mJumpTime == true && mRailTime == true)
            {
                mJumpTime = false;
                mRailTime = false;
                AchievementManager.instance.UpdateAchievement(AchievementEnum.eEverything, 1);
            }
        }
    }

    //通知动作得分
    private void SetActionScore(int _score)
    {
        msgCenter.Notify(MSG_SHOW_ACTION_SCORE, _score);
    }

    //jump效果
    public void NoteJumpEvaluate(JumpFromSlopEvaluate _evaluate)
    {
        msgCenter.Notify(MSG_NOTE_JUMP_EVALUATE, _evaluate);
    }

    //在road上结算分数
    public void DropFromRail(float _mKeepTime, float _speed)
    {
        if (TutorialManager.instance.CheckBalanceTutorialEnable())
        {
            return;
        }

        mEnergyKeepTimer = 0f;

        int score = Mathf.FloorToInt((_speed * _mKeepTime * mOnRailScoreParam1 + mOnRailScoreParam2) * mOnRailScoreParam3);

        mCurrentEnergy += (mScore2Power * score);
        mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);

        if (mEnergyInfo.mScoreBuff > 1 && GameMode == GameModeEnum.Score)
        {
            score = Mathf.FloorToInt(score * mEnergyInfo.mScoreBuff);
        }

        mCurrentScore += score;

        //抛出空中得分通知
        ObjAddScoreInfo _info = new ObjAddScoreInfo();
        _info.mAirAction = false;
        _info.mComboCounter = 0;
        _info.mOnSliderTime = _mKeepTime;
        _info.mScore = score;

        //成就统计

        //成就计算7
        if (mCurrentMapID == 3)
        {
            // Once the run's total rail time passes mValue1, every later rail drop on map 3
            // reports eBalanceIsKey again.
            mAchiStayRailTime += _mKeepTime;
            if (mAchiStayRailTime >= ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eBalanceIsKey).mValue1)
            {
                AchievementManager.instance.UpdateAchievement(AchievementEnum.eBalanceIsKey, 1);
            }

            if (score >= mStayRailRote_Achi)
            {
                mCurStayRailTimes_Achi++;
                if (mCurStayRailTimes_Achi == mStayRailTimes_Achi)
                {
                    mCurStayRailTimes_Achi = 0;
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eRailWalker, 1);
                }
            }
        }

        //成就计算8
        if (mCurrentMapID == 4)
        {
            if (score >= mEverythingRote_Achi)
            {
                mCurRailTimes_Achi++;
                if (mCurRailTimes_Achi == mEverythingTimes_Achi)
                {
                    mRailTime = true;
                }
            }
        }

        msgCenter.Notify(MSG_SHOW_COMBO_INFO, _info); 

        // Rail rides are always rated as successful.
        SetRateByScore(score, true);
        SetActionScore(score);

        NoteEnergyChange();
        NoteScoreChange();
    }

    /// <summary>
    /// Only postpones energy decay; no score or energy changes here.
    /// </summary>
    public void OnSlider()
    {
        mEnergyKeepTimer = 0f;
    }

    /////////////////////////////////////////////数据修改方法
    public void TimeUpdate()
    {
        if (PlayerController.Static.state == PlayerStatesEnum.OnGround ||
            PlayerController.Static.state == PlayerStatesEnum.OnGroundJump ||
            PlayerController.Static.state == PlayerStatesEnum.OnDuck)
        {
            if (mEnergyInfo != null)
            {
                mEnergyKeepTimer += Time.deltaTime;
                if (mEnergyKeepTimer > mEnergyInfo.mKeepTime)
                {
                    mEnegryTimer += Time.deltaTime;
                    if (mEnegryTimer > mEnergyInfo.mAutodeductRate)
                    {
                        mEnegryTimer = 0f;
                        mCurrentEnergy -= mEnergyInfo.mAutodeduct;
                        if (mCurrentEnergy < 0)
                        {
                            mCurrentEnergy = 0;
                        }

                        mEnergyInfo = ClientTableDataManager.Instance.GetEnergyInfoByPoint(mCurrentEnergy);
                        NoteEnergyChange();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each call advances the timer by one whole unit, which the formatting, stars and rewards
    /// treat as seconds, and counts the on-fire achievement for maps 1 and 4 while mAchi is set.
    /// </summary>
    public void GameTimerUpdate()
    {
        UpdateGameTimer();

        if (mCurrentMapID == 1 && mAchi == true)
        {
            UpdateOnFire();
        }

        if (mCurrentMapID == 4 && mAchi == true)
        {
            UpdateOnFire2();
        }
    }

    //通知游戏开始界面
    public void NoteGameStart()
    {
        msgCenter.Notify(MSG_GAME_START, null);
    }

    //通知游戏结束
    public void NoteGameEnd()
    {
        Debug.LogError("----------NoteGameEnd----------------------");
        ObjGameResultInfo _info = new ObjGameResultInfo();
        _info.mScore = mCurrentScore;

        switch (instance.GameMode)
        {
            case GameModeEnum.Speed:
                _info.mReward = GetRewardByTime(mGameTimer) + mCurrentCoin;
                _info.mStar = GetStarByTime((int)mGameTimer);
                // The map index starts at 0.
                CacheData.Instance.UpdateModeScore(CacheData.MODE_TIME, (int)mGameTimer, mCurrentMapID - 1);
                CacheData.Instance.AddCoin(_info.mReward);
                break;
            case GameModeEnum.Score:
                _info.mReward = GetRewardByScore(mCurrentScore) + mCurrentCoin;
                _info.mStar = GetStarByScore(mCurrentScore);
                CacheData.Instance.UpdateModeScore(CacheData.MODE_SCORE, mCurrentScore, mCurrentMapID - 1);
                CacheData.Instance.AddCoin(_info.mReward);
                break;
            default:
                break;
        }

        _info.mTimeSecond = mGameTimer;
        _info.mMode = instance.GameMode;
        msgCenter.Notify(MSG_GAME_END_SHOW_RESULT, _info);

        if(_info.mMode == GameModeEnum.Score || _info.mMode == GameModeEnum.Speed)
        {
            PlaySound(_info.mStar);
        }
    }

    /// <summary>
    /// Stars 1 to 3 pick their own sound; 0 or any other value plays the no-star sound.
    /// </summary>
    public void PlaySound(int star)
    {
        if (star == 1)
        {
            SoundController.mSoundEffect.Play(SoundID.FINISH_LEVEL_1_STAR);
        }
        else if (star == 2)
        {
            SoundController.mSoundEffect.Play(SoundID.FINISH_LEVEL_2_STAR);
        }
        else if (star == 3)
        {
            SoundController.mSoundEffect.Play(SoundID.FINISH_LEVEL_3_STAR);
        }
        else
        {
            SoundController.mSoundEffect.Play(SoundID.FINISH_LEVEL_NO_STAR);
        }
    }

    /// <summary>
    /// Awards the speed or trick master achievement for maps 1 to 4 when the run met that map's
    /// 3-star time or score; other map ids get nothing.
    /// </summary>
    public void AchievementUpdate()
    {
        switch (instance.GameMode)
        {
            case GameModeEnum.Speed:

            TableSpeedLevelnfo.ObjSpeedLevelInfo _info1 = ClientTableDataManager.Instance.GetSpeedLevInfoById(mCurrentMapID);
            if ((int)mGameTimer <= _info1.m3StarNeedTime)
            {
                if (mCurrentMapID == 1)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eSpeedMaster, 1);
                }

                if (mCurrentMapID == 2)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eSpeedMaster2, 1);
                }

                if (mCurrentMapID == 3)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eSpeedMaster3, 1);
                }

                if (mCurrentMapID == 4)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eSpeedMaster4, 1);
                }
            }

            break;
            case GameModeEnum.Score:

            TableScoreLevelnfo.ObjScoreLevelInfo _info2 = ClientTableDataManager.Instance.GetScoreLevInfoById(mCurrentMapID);
            if (mCurrentScore >= _info2.m3StarNeedScore)
            {
                if (mCurrentMapID == 1)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eTrickMaster, 1);
                }

                if (mCurrentMapID == 2)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eTrickMaster2, 1);
                }

                if (mCurrentMapID == 3)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eTrickMaster3, 1);
                }

                if (mCurrentMapID == 4)
                {
                    AchievementManager.instance.UpdateAchievement(AchievementEnum.eTrickMaster4, 1);
                }
            }

            break;
            default:
            break;
        }
    }

    public void AchievementGameEnd()
    {
        Debug.LogError("AchievementGameEnd");
        // Sends the achievement list for the current map as returned by the achievement manager.
        msgCenter.Notify(MSG_GAME_END_SHOW_ACHIEVEMENT, AchievementManager.instance.GetAchievementListCompleteFirst(instance.MapID));
    }

    /// <summary>
    /// The coin count is added to the coin reward in NoteGameEnd.
    /// </summary>
    public void CaptureCoin()
    {
        mCurrentCoin++;
        msgCenter.Notify(MSG_CAPTURE_COIN, mCurrentCoin);
    }

    //通知时间变化
    private void UpdateGameTimer()
    {
        mGameTimer++;
        string _timeStr = Utils.TimeSecondToString(mGameTimer);
        msgCenter.Notify(MSG_UPDATE_TIME, _timeStr);
    }

    /// <summary>
    /// Counts seconds spent at or above the target energy level on map 1; NoteEnergyChange restarts
    /// the count when the level drops, and after an award mAchi stays false until the next energy
    /// change sets it again.
    /// </summary>
    private void UpdateOnFire()
    {
        //成就 eOnFire
        mCurEnergyKeepTimer_Achi++;
        if (mCurEnergyKeepTimer_Achi == mEnergyKeepTimer_Achi)
        {
            mAchi = false;
            mCurEnergyKeepTimer_Achi = 0;
            AchievementManager.instance.UpdateAchievement(AchievementEnum.eOnFire, 1);
        }
    }

    //成就 eOnFire2
    private void UpdateOnFire2()
    {
        mCurEnergyKeepTimer2_Achi++;
        if (mCurEnergyKeepTimer2_Achi == mEnergyKeepTimer2_Achi)
        {
            mAchi = false;
            mCurEnergyKeepTimer2_Achi = 0;
            AchievementManager.instance.UpdateAchievement(AchievementEnum.eOnFire2, 1);
        }
    }

    private void NoteScoreChange()
    {
        msgCenter.Notify(MSG_SCORE_CHANGE, mCurrentScore);

        TutorialManager.instance.ShowScoremultiplier(1f);
    }

    /// <summary>
    /// Clamps energy at 0 and reports the bar as progress within the current level: level start
    /// 100, next level 200 and energy 150 give 0.5, and the top level always shows 1. It also
    /// switches the on-fire tracking for maps 1 and 4 on or off by the new level.
    /// </summary>
    private void NoteEnergyChange()
    {
        if (mCurrentEnergy < 0)
        {
            mCurrentEnergy = 0;
        }

        ObjEnergyInfo _info = new ObjEnergyInfo();

        _info.mMode = GameMode;

        if (mEnergyInfo.mIsMaxLev)
        {
            _info.mEnergyBar = 1;
            Debug.LogError("-----mEnergyInfo----:" + mEnergyInfo.mScoreBuff);
        }
        else
        {
            float _nextLvPoint = ClientTableDataManager.Instance.GetNextLvEnergyPoint(mEnergyInfo.mLv);
            _info.mEnergyBar = (mCurrentEnergy - mEnergyInfo.mPoint) / (_nextLvPoint - mEnergyInfo.mPoint);//相对
        }

        _info.mEnergyScoreBuff = mEnergyInfo.mScoreBuff;
        _info.mSpeedAdd = mEnergyInfo.mSpeedBuff;
        _info.mLv = mEnergyInfo.mLv;

        if (mCurrentMapID == 1)
        {
            if(_info.mLv >= mEnergyKeepLev_Achi)
            {
                mAchi = true;
            }
            else
            {
                mAchi = false;
                mCurEnergyKeepTimer_Achi = 0;
            }
        }

        if (mCurrentMapID == 4)
        {
            if(_info.mLv >= mEnergyKeepLev2_Achi)
            {
                mAchi = true;
            }
            else
            {
                mAchi = false;
                mCurEnergyKeepTimer2_Achi = 0;
            }
        }

        msgCenter.Notify(MSG_ENERGY_CHANGE, _info);
    }

    /// <summary>
    /// Lower times are better and the thresholds are expected to fall from one to three stars. With
    /// 120, 90 and 60, a time of 100 gives 1, 75 gives 2, 50 gives 3 and 130 gives 0.
    /// </summary>
    private int GetStarByTime(int _time)
    {
        int _star = 0;

        TableSpeedLevelnfo.ObjSpeedLevelInfo _info = ClientTableDataManager.Instance.GetSpeedLevInfoById(MapID);

        if (_time <= _info.m1StarNeedTime && _time > _info.m2StarNeedTime)
        {
            _star = 1;
        }

        if (_time <= _info.m2StarNeedTime && _time > _info.m3StarNeedTime)
        {
            _star = 2;
        }

        if (_time <= _info.m3StarNeedTime)
        {
            _star = 3;
        }

        return _star;
    }

    /// <summary>
    /// Each later check overrides the earlier one, so the highest threshold reached wins.
    /// </summary>
    private int GetStarByScore(int _score)
    {
        int _star = 0;

        TableScoreLevelnfo.ObjScoreLevelInfo _info = ClientTableDataManager.Instance.GetScoreLevInfoById(MapID);

        if (_score >= _info.m1StarNeedScore)
        {
            _star = 1;
        }

        if (_score >= _info.m2StarNeedScore)
        {
            _star = 2;
        }

        if (_score >= _info.m3StarNeedScore)
        {
            _star = 3;
        }

        return _star;
    }

    /// <summary>
    /// Reward is floor((max - min) / 3-star score * score + min), capped at the maximum; a score of
    /// 0 yields the minimum and there is no lower cap.
    /// </summary>
    private int GetRewardByScore(float _score)
    {
        Debug.LogError("--_score--" + _score);
        float _reward = 0;
        TableScoreLevelnfo.ObjScoreLevelInfo _info = ClientTableDataManager.Instance.GetScoreLevInfoById(MapID);

        _reward = Mathf.FloorToInt((_info.mRewardCoinMax - _info.mRewardCoinMin) / _info.m3StarNeedScore * _score + _info.mRewardCoinMin);

        if (_reward > _info.mRewardCoinMax)
        {
            _reward = _info.mRewardCoinMax;
        }

        return Mathf.FloorToInt(_reward);
    }

    /// <summary>
    /// Reward grows as time shrinks: min 10, max 50, 3-star time 60 and a time of 120 give 40 * 60
    /// / 120 + 10 = 30, and any time at or under 60 is capped at 50.
    /// </summary>
    private int GetRewardByTime(float _time)
    {
        float _reward = 0;
        TableSpeedLevelnfo.ObjSpeedLevelInfo _info = ClientTableDataManager.Instance.GetSpeedLevInfoById(MapID);
        _reward = Mathf.FloorToInt((_info.mRewardCoinMax - _info.mRewardCoinMin) * _info.m3StarNeedTime / _time + _info.mRewardCoinMin);
        if (_reward > _info.mRewardCoinMax)
        {
            _reward = _info.mRewardCoinMax;
        }

        return Mathf.FloorToInt(_reward);
    }

    public void NoteShowOrHideScene(bool _isShow)
    {
        if (_isShow)
        {
            msgCenter.Notify(MSG_SHOW_SCENE, null);
        }
        else
        {
            msgCenter.Notify(MSG_HIDE_SCENE, null);
        }
    }

    /// <summary>
    /// Uses the locally selected character even during replay, unlike the replay voice choice in
    /// LandFromAir.
    /// </summary>
    public string GetAActionNameById()
    {
        Debug.LogError("----CurrentPlayerId--:" + CurrentPlayerId);
        Debug.LogError("----mCurrentInAirAction--:" + mCurrentInAirAction);
        return GetAActionName(CurrentPlayerId, mCurrentInAirAction);
    }

    /// <summary>
    /// Each character has four text ids in order, and action id n uses the n-th entry; Bruno with
    /// action 2 reads text id 9. Action id 0 returns an empty string, and only ids 1 to 4 have an
    /// entry in each list.
    /// </summary>
    public string GetAActionName(PlayerEnum playerId, InAirActionEnum actionId)
    {
        List<int> actionName1 = new List<int>();
        for (int i = 4; i <= 7; i++)
        {
            actionName1.Add(i);
        }

        List<int> actionName2 = new List<int>();
        for (int i = 8; i <= 11; i++)
        {
            actionName2.Add(i);
        }

        List<int> actionName3 = new List<int>();
        for (int i = 12; i <= 15; i++)
        {
            actionName3.Add(i);
        }

        List<int> actionName4 = new List<int>();
        for (int i = 16; i <= 19; i++)
        {
            actionName4.Add(i);
        }

        string actionName = string.Empty;

        if ((int)actionId != 0)
        {
            if (playerId == PlayerEnum.Cute_Girl)
            {
                actionName = TextManager.GetInstance().GetText(actionName1[(int)actionId - 1]);
            }
            else if (playerId == PlayerEnum.Bruno)
            {
                actionName = TextManager.GetInstance().GetText(actionName2[(int)actionId - 1]);
            }
            else if (playerId == PlayerEnum.Robot)
            {
                actionName = TextManager.GetInstance().GetText(actionName3[(int)actionId - 1]);
            }
            else if (playerId == PlayerEnum.Panda)
            {
                actionName = TextManager.GetInstance().GetText(actionName4[(int)actionId - 1]);
            }
            else
            {
                Debug.LogError("**********player id error!!-----------");
            }
        }

        return actionName;
    }
}
