using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skier, on the player prefab. Each fixed step plays the run through the states of
/// PlayerStatesEnum with the speeds of the player table and the equipped ski: it moves the player
/// with its CharacterController, follows the road, steers, ducks, jumps from the ground or from a
/// ramp (Slop), rolls and does air actions, slides rails and crashes. What the run does goes to
/// GameDataManager (scores, energy, coins), TutorialManager (prompts), PlayerCamera (views) and, at
/// the end zone, to GameController or, in the challenge scene, to ChallengeLevController.
/// Input comes through SetInput, from InputController or from a replay; it is taken once per fixed
/// step, so a recorded run and its replay see the same input on the same step.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Static;

    #region Tutorial switches, set by TutorialManager
    //地面慢动作: the ground part runs slowed while a prompt is shown
    [HideInInspector]
    public bool GroundSlowMotionEnable = false;
    [HideInInspector]
    public bool GroundSpeedEnable = false;
    [HideInInspector]
    public bool GroundSlowMagneEnable = false;
    //转向教学: ends when the player steers
    [HideInInspector]
    public bool TutorialTurnActive = false;
    //平衡教学: the rail slide runs slowed
    [HideInInspector]
    public bool BalanceTutorialActive = false;
    [HideInInspector]
    public bool mInJumpToRailTutorialActive = false;
    [HideInInspector]
    public bool mInAirSpinTutorialActive = false;
    [HideInInspector]
    public bool mInAirActionTutorialActive = false;
    [HideInInspector]
    public bool mInAirActionSpinTutorialActive = false;
    #endregion

    //金币的 tag
    public const string TAG_COIN = "Coin";
    //the level end object; coming within END_ZOON_DIS of it (on the flat) is the end zone
    public const string OBJ_LEV_END = "Levend";

    private const float END_ZOON_DIS = 10f;
    //upward speed of a jump on the ground and of a jump off a rail
    private const float GROUND_JUMP_SPEED = 6f;
    private const float RAIL_JUMP_SPEED = 5f;
    //a ramp jump that is not Perfect gets this share of the ramp's jump speed
    private const float MISS_JUMP_RATE = 0.75f;
    //time from leaving the ramp until the air part (rolls, actions) starts
    private const float JUMPER_TIME = 0.2f;
    //time from a crash until the player is set back on the road
    private const float CRASH_TIME = 1.5f;
    //falling longer than this has left the map
    private const float MAX_AIR_TIME = 8f;
    //a landing is clean when each roll angle is within this of upright
    private const float LAND_ANGLE = 30f;
    //stick deflection that counts as a push (roll direction, duck)
    private const float STICK_PUSH = 0.5f;
    //frames per second of the air action animations (Score_InAirAction animaFrame)
    private const float ACTION_FRAME_RATE = 60f;
    //the heading turns toward the nearest road flag at this many degrees a second
    private const float ROAD_TURN_SPEED = 90f;
    //ground probe: starts this high above the feet, and the feet stay GROUND_OFFSET above the ground
    private const float GROUND_PROBE_UP = 1f;
    private const float GROUND_OFFSET = 0.05f;
    //the ground may drop this much in a step before the player leaves it
    private const float GROUND_SNAP_DIS = 0.5f;
    //how far above or below the feet a rail may be found when the player lands on it
    private const float RAIL_MOUNT_DIS = 5f;
    private const float SHADOW_DIS = 100f;
    private const float TUTORIAL_SHOW_TIME = 2f;
    private const float TUTORIAL_SLOW = 0.3f;
    //seconds between the debug points handed to RoadFlag and CoinDebug
    private const float DEBUG_POS_TIME = 0.5f;

    private PlayerStatesEnum mCurrentState = PlayerStatesEnum.Empty;
    private float mStateTimer = 0f;

    private CharacterController mController;
    private CharacterController mShadow;
    private float mShadowOffset = 0f;
    private Transform mBody;
    private UI_Mask mMask;

    //配置
    private TablePlayer.ObjPlayerConfigInfo mPlayerInfo;
    private TableEquiplnfo.EquipInfo mEquipInfo;
    private int mEquipId;
    private bool mTutorial = false;

    //input
    private ObjInputInfo mInput = new ObjInputInfo();
    private ObjInputInfo mCurInput = new ObjInputInfo();

    //移动
    private float mYaw = 0f;
    private float mSpeed = 0f;
    private float mVerticalSpeed = 0f;
    private float mHorizontal = 0f;
    private float mJumpCoolTimer = 0f;
    private bool mLeftHit = false;
    private bool mRightHit = false;
    private Vector3 mDropSide = Vector3.zero;

    //坡道
    private Slop mSlop;

    //掛軌
    private Collider mRailCollider;
    private Vector3 mRailDir = Vector3.forward;
    private float mRailTime = 0f;
    private bool mIsCliffRail = false;
    private bool mDropToLeft = false;

    //空中
    //one counter for the rolls and actions of the run, so each start and completion pair shares an index
    private int mActionIndex = 0;
    private RollDirection mRollDir = RollDirection.None;
    private int mRollIndex = -1;
    private float mHRollRate = 0f;
    private float mVRollRate = 0f;
    private float mRollSlowDown = 1f;
    private ObjRollInfo mRollInfo;
    private InAirActionEnum mCurAction = InAirActionEnum.None;
    private int mCurActionIndex = -1;
    private float mActionTimer = 0f;
    private bool mRollDone = false;
    private bool mActionDone = false;

    //金币 and end zone
    private List<GameObject> mCoins = new List<GameObject>();
    private GameObject mEndZoon;

    private float mTutorialTimer = 0f;
    private float mDebugPosTimer = 0f;

    void Awake()
    {
        // Set here, because GameController calls InitShadow right after instantiating the player.
        Static = this;
        mController = GetComponent<CharacterController>();
        mBody = transform.Find("body");
        InitConfig();
        state = PlayerStatesEnum.Idle;
    }

    void Start()
    {
        mMask = FindObjectOfType<UI_Mask>();
    }

    void FixedUpdate()
    {
        float _dt = Time.deltaTime;
        TakeInput();
        mStateTimer += _dt;
        mJumpCoolTimer -= _dt;
        UpdateTutorialTimer(_dt);
        StateUpdate(_dt * TutorialTimeScale());
        UpdateShadow();
    }

    #region Called by the game
    /// <summary>
    /// The run starts: the player leaves Idle and skis off from where it stands.
    /// </summary>
    public void GameStart()
    {
        mYaw = transform.eulerAngles.y;
        mInput = new ObjInputInfo();
        mCurInput = new ObjInputInfo();
        mSpeed = 0f;
        mActionIndex = 0;
        mCoins = new List<GameObject>(GameObject.FindGameObjectsWithTag(TAG_COIN));
        mEndZoon = GameObject.Find(OBJ_LEV_END);
        // Tutorials run only in the score and speed runs; a challenge run and its replay must not
        // depend on how far a player's tutorial has got.
        GameModeEnum _mode = GameDataManager.instance.GameMode;
        mTutorial = _mode == GameModeEnum.Score || _mode == GameModeEnum.Speed;
        state = PlayerStatesEnum.OnGround;
    }

    /// <summary>
    /// The game has taken the end of the run: the player stops.
    /// </summary>
    public void EnterEndZoon()
    {
        state = PlayerStatesEnum.GameEnd;
    }

    public void InitShadow(CharacterController _shadow)
    {
        mShadow = _shadow;
        // The shadow keeps the height it was given against the player at the spawn point.
        mShadowOffset = _shadow.transform.position.y - transform.position.y;
    }

    /// <summary>
    /// The input of one frame. Axes are taken as they are; a jump or action press is kept until the
    /// next fixed step takes it.
    /// </summary>
    public void SetInput(ObjInputInfo _input)
    {
        mInput.mHorizontal = _input.mHorizontal;
        mInput.mVertical = _input.mVertical;
        mInput.mJump = mInput.mJump || _input.mJump;
        if (_input.mAction != InAirActionEnum.None)
        {
            mInput.mAction = _input.mAction;
        }
    }

    public int EquipId
    {
        get { return mEquipId; }
    }

    public float PlayerRotationX
    {
        get
        {
            // Pitch as -180..180, positive when the nose points down (a rail going down).
            float _x = transform.eulerAngles.x;
            return _x > 180f ? _x - 360f : _x;
        }
    }

    //debug: the roll speeds the stick asks for and the angle rolled in this jump
    public float HorizontalRollLerpTarget
    {
        get { return mHRollRate; }
    }

    public float VerticalRollLerpTarget
    {
        get { return mVRollRate; }
    }

    public float RollValue
    {
        get { return mRollInfo == null ? 0f : Mathf.Abs(mRollInfo.mInAirHRollValue) + Mathf.Abs(mRollInfo.mInAirFlipValue); }
    }

    public void HidePlayer(bool _hide)
    {
        mBody.gameObject.SetActive(!_hide);
    }

    /// <summary>
    /// The goggle mask of the first person view.
    /// </summary>
    public void ShowMask(bool _show)
    {
        if (mMask)
        {
            mMask.mImageMask.gameObject.SetActive(_show);
        }
    }
    #endregion

    #region Called by MoveHit
    public void HitSlop(Slop _slop)
    {
        if (state == PlayerStatesEnum.OnGround || state == PlayerStatesEnum.OnDuck)
        {
            mSlop = _slop;
            state = PlayerStatesEnum.OnSlop;
        }
        else if (state == PlayerStatesEnum.OnSlop)
        {
            mSlop = _slop;
        }
    }

    public void ResetHitSlop()
    {
        mSlop = null;
        if (state == PlayerStatesEnum.OnSlop)
        {
            state = PlayerStatesEnum.OnGround;
        }
    }

    public void LeftHit()
    {
        if (!mLeftHit && mTutorial && TutorialManager.instance.CheckTurnTutorialEnable())
        {
            TutorialManager.instance.ShowTurnTutorial(TUTORIAL_SHOW_TIME);
        }
        mLeftHit = true;
        mRightHit = false;
    }

    public void RightHit()
    {
        if (!mRightHit && mTutorial && TutorialManager.instance.CheckTurnTutorialEnable())
        {
            TutorialManager.instance.ShowTurnTutorial(TUTORIAL_SHOW_TIME);
        }
        mRightHit = true;
        mLeftHit = false;
    }

    public void ResetHit()
    {
        mLeftHit = false;
        mRightHit = false;
    }

    /// <summary>
    /// A duck obstacle was hit: ducking passes under it, anything else crashes.
    /// </summary>
    public void CrashByDucking()
    {
        if (state == PlayerStatesEnum.OnDuck)
        {
            SoundController.mSoundEffect.Play(SoundID.PLAYER_DUCK_SUCCESSFUL);
            return;
        }
        GameDataManager.instance.CrashByDucking();
        state = PlayerStatesEnum.CrashByDucking;
    }

    public void CrashByDuckingHandrail()
    {
        CrashByDucking();
    }

    /// <summary>
    /// The rail that MoveHit's probes see, or null. In a ground jump the player lands on it; on the
    /// ground it shows the rail tutorial.
    /// </summary>
    public void SetJumpToTailTarget(ObjHitInfo _hitInfo)
    {
        if (_hitInfo != null)
        {
            if (state == PlayerStatesEnum.OnGroundJump)
            {
                MountRail(_hitInfo);
            }
            else if (state == PlayerStatesEnum.OnGround && mTutorial && !mInJumpToRailTutorialActive
                && TutorialManager.instance.CheckJumpToRailTutorialEnable())
            {
                TutorialManager.instance.ShowJumpToRailTutorial();
            }
        }
        else if (mInJumpToRailTutorialActive)
        {
            mInJumpToRailTutorialActive = false;
            TutorialManager.instance.HideJumpToRailTutorial();
        }
    }
    #endregion

    #region State
    public PlayerStatesEnum state
    {
        get { return mCurrentState; }
        set { OnStateChange(value); }
    }

    private void OnStateChange(PlayerStatesEnum _state)
    {
        if (_state != mCurrentState)
        {
            if (mCurrentState == PlayerStatesEnum.OnDuck)
            {
                PlayerCamera.Static.ResumeFromLowPos();
            }
            mCurrentState = _state;
            mStateTimer = 0f;
            StateEnter(mCurrentState);
        }
    }

    private void StateEnter(PlayerStatesEnum _state)
    {
        switch (_state)
        {
            case PlayerStatesEnum.OnGround:
                mVerticalSpeed = 0f;
                break;
            case PlayerStatesEnum.OnDuck:
                PlayerCamera.Static.ActiveLowPos();
                break;
            case PlayerStatesEnum.OnSlop:
                if (mTutorial && TutorialManager.instance.CheckJumpOnSlopTutorialEnable())
                {
                    TutorialManager.instance.ShowJumpOnSlopTutorial(TUTORIAL_SHOW_TIME);
                }
                break;
            case PlayerStatesEnum.OnGroundJump:
                mVerticalSpeed = GROUND_JUMP_SPEED;
                mJumpCoolTimer = mPlayerInfo.mJumpCoolDown;
                SoundController.mSoundEffect.Play(SoundID.JUMP);
                break;
            case PlayerStatesEnum.JumpByJumper:
                ShowMask(false);
                SoundController.mSoundEffect.Play(SoundID.JUMP);
                break;
            case PlayerStatesEnum.InAir:
                EnterAir();
                break;
            case PlayerStatesEnum.OnRail:
                EnterRail();
                break;
            case PlayerStatesEnum.DropFromRail:
                ShowMask(false);
                break;
            case PlayerStatesEnum.CrashByLand:
            case PlayerStatesEnum.CrashByHitBorder:
            case PlayerStatesEnum.CrashByDucking:
                EnterCrash();
                break;
            case PlayerStatesEnum.GameEnd:
                mSpeed = 0f;
                mVerticalSpeed = 0f;
                ShowMask(false);
                break;
        }
    }

    private void StateUpdate(float _dt)
    {
        switch (state)
        {
            case PlayerStatesEnum.OnGround:
            case PlayerStatesEnum.OnDuck:
            case PlayerStatesEnum.OnSlop:
                GroundUpdate(_dt);
                break;
            case PlayerStatesEnum.OnGroundJump:
                GroundJumpUpdate(_dt);
                break;
            case PlayerStatesEnum.JumpByJumper:
                JumperUpdate(_dt);
                break;
            case PlayerStatesEnum.InAir:
                AirUpdate(_dt);
                break;
            case PlayerStatesEnum.OnRail:
                RailUpdate(_dt);
                break;
            case PlayerStatesEnum.DropFromRail:
                DropUpdate(_dt);
                break;
            case PlayerStatesEnum.CrashByLand:
            case PlayerStatesEnum.CrashByHitBorder:
            case PlayerStatesEnum.CrashByDucking:
                if (mStateTimer >= CRASH_TIME)
                {
                    Reborn();
                }
                break;
        }
    }
    #endregion

    #region Ground
    private void GroundUpdate(float _dt)
    {
        // Stick down ducks; only from the plain ground, a ramp keeps its state.
        if (state == PlayerStatesEnum.OnGround && mCurInput.mVertical <= -STICK_PUSH)
        {
            state = PlayerStatesEnum.OnDuck;
        }
        else if (state == PlayerStatesEnum.OnDuck && mCurInput.mVertical > -STICK_PUSH)
        {
            state = PlayerStatesEnum.OnGround;
        }

        if (mCurInput.mJump)
        {
            if (state == PlayerStatesEnum.OnSlop)
            {
                JumpFromSlop();
                return;
            }
            if (state == PlayerStatesEnum.OnGround && mJumpCoolTimer <= 0f)
            {
                state = PlayerStatesEnum.OnGroundJump;
                return;
            }
        }

        float _target = GroundSpeed();
        // Speeds up from a stop to full speed in one second.
        mSpeed = Mathf.MoveTowards(mSpeed, _target, _target * _dt);
        FollowRoad(_dt);
        Steer(_dt);
        mController.Move(Forward * mSpeed * _dt + Right * mHorizontal * mPlayerInfo.mHMoveSpeed * _dt);

        RaycastHit _hit;
        if (FindGround(out _hit, GROUND_SNAP_DIS))
        {
            mController.Move(new Vector3(0f, _hit.point.y + GROUND_OFFSET - transform.position.y, 0f));
        }
        else
        {
            // The ground fell away (a ramp's lip or an edge): the player flies on.
            mVerticalSpeed = 0f;
            state = PlayerStatesEnum.InAir;
            return;
        }

        CaptureCoins();
        AddDebugPos(_dt, false);

        if (state == PlayerStatesEnum.OnDuck)
        {
            PlayerCamera.Static.ChangeToFpos_Duck();
        }
        else
        {
            PlayerCamera.Static.ChangeToFpos(false);
        }
        CheckEndZoon();
    }

    private void GroundJumpUpdate(float _dt)
    {
        Steer(_dt);
        if (Fall(_dt, Right * mHorizontal * mPlayerInfo.mHMoveSpeed))
        {
            SoundController.mSoundEffect.Play(SoundID.JUMP_LAND);
            state = PlayerStatesEnum.OnGround;
            return;
        }
        CaptureCoins();
        PlayerCamera.Static.ChangeToFpos(false);
    }

    /// <summary>
    /// The jump is rated by where it starts against the ramp's lip (the Slop's position).
    /// </summary>
    private void JumpFromSlop()
    {
        Vector3 _toLip = mSlop.transform.position - transform.position;
        _toLip.y = 0f;
        float _ahead = Vector3.Dot(_toLip, Forward);

        JumpFromSlopEvaluate _evaluate;
        if (Mathf.Abs(_ahead) <= mSlop.mPerfectDis)
        {
            _evaluate = JumpFromSlopEvaluate.Perfect;
        }
        else if (_ahead > 0f)
        {
            _evaluate = JumpFromSlopEvaluate.Early;
        }
        else
        {
            _evaluate = JumpFromSlopEvaluate.Late;
        }
        GameDataManager.instance.NoteJumpEvaluate(_evaluate);

        mVerticalSpeed = mSlop.mJumpSpeed;
        if (_evaluate != JumpFromSlopEvaluate.Perfect)
        {
            mVerticalSpeed *= MISS_JUMP_RATE;
        }

        if (mTutorial)
        {
            if (_evaluate == JumpFromSlopEvaluate.Perfect)
            {
                TutorialManager.instance.JumpFromSlopSuccess();
            }
            TutorialManager.instance.HideJumpFromSlopTutorial();
        }
        mSlop = null;
        state = PlayerStatesEnum.JumpByJumper;
    }

    private void Steer(float _dt)
    {
        float _h = mCurInput.mHorizontal;
        // A wall on one side blocks steering toward it.
        if (mLeftHit && _h < 0f)
        {
            _h = 0f;
        }
        if (mRightHit && _h > 0f)
        {
            _h = 0f;
        }
        mHorizontal = Mathf.Lerp(mHorizontal, _h, mPlayerInfo.mHlerpSpeed * _dt);

        if (TutorialTurnActive && Mathf.Abs(_h) >= STICK_PUSH)
        {
            TutorialTurnActive = false;
            GroundSlowMotionEnable = false;
        }

        // The skis turn into the steer, up to the ski's direction range.
        transform.rotation = Quaternion.Euler(0f, mYaw + mHorizontal * mEquipInfo.mDirectionRange, 0f);
    }

    /// <summary>
    /// The heading turns toward the direction of the nearest road flag, where the level has them.
    /// </summary>
    private void FollowRoad(float _dt)
    {
        if (RoadFlagManager.Static != null)
        {
            Transform _flag = RoadFlagManager.Static.GetNearesRoadFlagPoint(transform.position);
            float _turn = ROAD_TURN_SPEED * _dt;
            mYaw += Mathf.Clamp(Mathf.DeltaAngle(mYaw, _flag.eulerAngles.y), -_turn, _turn);
        }
    }
    #endregion

    #region Air
    private void JumperUpdate(float _dt)
    {
        if (Fall(_dt, Vector3.zero))
        {
            state = PlayerStatesEnum.OnGround;
            return;
        }
        PlayerCamera.Static.ChangeToSpos(false, false, false, true);
        if (mStateTimer >= JUMPER_TIME)
        {
            state = PlayerStatesEnum.InAir;
        }
    }

    private void EnterAir()
    {
        GameDataManager.instance.InAir();
        GameDataManager.instance.ResetRollInfo();
        mRollInfo = null;
        mRollDir = RollDirection.None;
        mRollIndex = -1;
        mHRollRate = 0f;
        mVRollRate = 0f;
        mCurAction = InAirActionEnum.None;
        mCurActionIndex = -1;
        mRollDone = false;
        mActionDone = false;
        PlayerCamera.Static.ChangePosForIntoAir();
        ShowMask(false);
        if (mTutorial && TutorialManager.instance.CheckInAirTutorialEnable())
        {
            TutorialManager.instance.ShowInAirTutorial(TUTORIAL_SHOW_TIME);
        }
    }

    private void AirUpdate(float _dt)
    {
        UpdateRoll(_dt);
        UpdateAction(_dt);

        if (Fall(_dt, Vector3.zero))
        {
            Land();
            return;
        }
        if (mStateTimer > MAX_AIR_TIME)
        {
            state = PlayerStatesEnum.CrashByHitBorder;
            return;
        }

        CaptureCoins();
        AddDebugPos(_dt, true);

        if (mVerticalSpeed < 0f && SkiHitTest.Static.LandCheckSkiHit())
        {
            PlayerCamera.Static.ChangePosForLand();
        }
        else
        {
            PlayerCamera.Static.ChangeToSpos(true, false, true);
        }
    }

    /// <summary>
    /// The stick picks the roll direction. A push starts a roll; let go, the roll goes on by itself
    /// until it is complete, slowed near its end by GameDataManager. Holding on rolls again.
    /// </summary>
    private void UpdateRoll(float _dt)
    {
        RollDirection _dir = GetRollDirection(mCurInput.mHorizontal, mCurInput.mVertical);
        bool _noNewCommand = _dir == RollDirection.None;

        if (_dir != RollDirection.None && _dir != mRollDir)
        {
            mRollDir = _dir;
            mActionIndex++;
            mRollIndex = mActionIndex;
            SetRollRate(_dir);
            GameDataManager.instance.InAirActiveRoll(mRollDir, mRollIndex);
        }

        if (mRollDir == RollDirection.None)
        {
            return;
        }

        float _hRoll = mHRollRate * _dt;
        float _vRoll = mVRollRate * _dt;

        // GameDataManager does not slow a replayed roll, so the replay slows it here the same way,
        // and both runs turn by the same angles.
        if (!_noNewCommand)
        {
            mRollSlowDown = 1f;
        }
        mRollSlowDown = Mathf.Lerp(mRollSlowDown, ClientTableDataManager.Instance.m_TableGameProperty.RollSlowDown, Time.deltaTime);
        if (GameDataManager.instance.GameMode == GameModeEnum.Replay && mRollInfo != null && _noNewCommand)
        {
            if (mRollInfo.mHRollAlmost)
            {
                _hRoll *= mRollSlowDown;
            }
            if (mRollInfo.mFlipAlmost)
            {
                _vRoll *= mRollSlowDown;
            }
        }

        mRollInfo = GameDataManager.instance.InAirDoRoll(_vRoll, _hRoll, mRollDir, _noNewCommand);
        mBody.localRotation = Quaternion.Euler(mRollInfo.mInAirFlipValue, mRollInfo.mInAirHRollValue, 0f);

        bool _complete;
        if (mRollDir == RollDirection.Left || mRollDir == RollDirection.Right)
        {
            _complete = mRollInfo.mHRollComplete;
        }
        else if (mRollDir == RollDirection.Top || mRollDir == RollDirection.Down)
        {
            _complete = mRollInfo.mFlipComplete;
        }
        else
        {
            _complete = mRollInfo.mHRollComplete || mRollInfo.mFlipComplete;
        }

        if (_complete)
        {
            GameDataManager.instance.InAirRollComplete(mRollDir, mRollIndex);
            mRollInfo.mHRollComplete = false;
            mRollInfo.mFlipComplete = false;
            mRollInfo.mHRollAlmost = false;
            mRollInfo.mFlipAlmost = false;
            // A full diagonal roll brings both angles upright.
            mRollInfo.mInAirHRollValue = 0f;
            mRollInfo.mInAirFlipValue = 0f;
            mBody.localRotation = Quaternion.identity;
            mRollDone = true;

            if (mInAirSpinTutorialActive)
            {
                mInAirSpinTutorialActive = false;
                TutorialManager.instance.InAirTutorialComplete(TutorialManager.MSG_SHOW_SPIN);
            }
            CheckActionSpinTutorial();

            if (_dir == mRollDir)
            {
                // Still held: the next roll in the same direction starts.
                mActionIndex++;
                mRollIndex = mActionIndex;
                GameDataManager.instance.InAirActiveRoll(mRollDir, mRollIndex);
            }
            else
            {
                mRollDir = RollDirection.None;
                mHRollRate = 0f;
                mVRollRate = 0f;
            }
        }
    }

    private void SetRollRate(RollDirection _dir)
    {
        float _h = mPlayerInfo.mHRollSpeed + mEquipInfo.mRollSpeedPlus;
        float _v = mPlayerInfo.mVRollSpeed + mEquipInfo.mRollSpeedPlus;
        mHRollRate = 0f;
        mVRollRate = 0f;
        if (_dir == RollDirection.Right || _dir == RollDirection.TopRight || _dir == RollDirection.DownRight)
        {
            mHRollRate = _h;
        }
        if (_dir == RollDirection.Left || _dir == RollDirection.TopLeft || _dir == RollDirection.DownLeft)
        {
            mHRollRate = -_h;
        }
        if (_dir == RollDirection.Top || _dir == RollDirection.TopRight || _dir == RollDirection.TopLeft)
        {
            mVRollRate = _v;
        }
        if (_dir == RollDirection.Down || _dir == RollDirection.DownLeft || _dir == RollDirection.DownRight)
        {
            mVRollRate = -_v;
        }
    }

    private RollDirection GetRollDirection(float _h, float _v)
    {
        bool _right = _h >= STICK_PUSH;
        bool _left = _h <= -STICK_PUSH;
        bool _top = _v >= STICK_PUSH;
        bool _down = _v <= -STICK_PUSH;

        if (_top && _right) return RollDirection.TopRight;
        if (_top && _left) return RollDirection.TopLeft;
        if (_down && _left) return RollDirection.DownLeft;
        if (_down && _right) return RollDirection.DownRight;
        if (_right) return RollDirection.Right;
        if (_left) return RollDirection.Left;
        if (_top) return RollDirection.Top;
        if (_down) return RollDirection.Down;
        return RollDirection.None;
    }

    /// <summary>
    /// An action button starts an air action, which lasts as long as its animation in the table.
    /// One action at a time.
    /// </summary>
    private void UpdateAction(float _dt)
    {
        if (mCurAction == InAirActionEnum.None)
        {
            if (mCurInput.mAction != InAirActionEnum.None)
            {
                mCurAction = mCurInput.mAction;
                mActionIndex++;
                mCurActionIndex = mActionIndex;
                TableInAirAction.ObjInAirAction _info = ClientTableDataManager.Instance.GetInAirActionInfoById((int)mCurAction);
                mActionTimer = _info.mAnimaFrame / ACTION_FRAME_RATE;
                GameDataManager.instance.InAirActiveAction(mCurAction, mCurActionIndex);
            }
            return;
        }

        mActionTimer -= _dt;
        if (mActionTimer <= 0f)
        {
            GameDataManager.instance.InAirActionComplete(mCurAction, mCurActionIndex);
            mCurAction = InAirActionEnum.None;
            mActionDone = true;

            if (mInAirActionTutorialActive)
            {
                mInAirActionTutorialActive = false;
                TutorialManager.instance.InAirTutorialComplete(TutorialManager.MSG_SHOW_INAIR_ACTION);
            }
            CheckActionSpinTutorial();
        }
    }

    private void CheckActionSpinTutorial()
    {
        if (mInAirActionSpinTutorialActive && mRollDone && mActionDone)
        {
            mInAirActionSpinTutorialActive = false;
            TutorialManager.instance.InAirTutorialComplete(TutorialManager.MSG_SHOW_INAIR_SPIN_ACTION);
        }
    }

    /// <summary>
    /// Clean when no action is still going and the player is upright; otherwise a crash.
    /// </summary>
    private void Land()
    {
        bool _success = mCurAction == InAirActionEnum.None && IsUpright(mRollInfo);

        GameDataManager.instance.LandFromAir(_success);
        GameDataManager.instance.ResetRollInfo();
        mRollInfo = null;
        mRollDir = RollDirection.None;
        mHRollRate = 0f;
        mVRollRate = 0f;
        mBody.localRotation = Quaternion.identity;

        if (mTutorial)
        {
            TutorialManager.instance.HideInAirTutorial();
        }
        mInAirSpinTutorialActive = false;
        mInAirActionTutorialActive = false;
        mInAirActionSpinTutorialActive = false;

        if (_success)
        {
            if (mTutorial)
            {
                TutorialManager.instance.EnableLandScore();
            }
            SoundController.mSoundEffect.Play(SoundID.JUMP_LAND);
            state = PlayerStatesEnum.OnGround;
        }
        else
        {
            SoundController.mSoundEffect.Play(SoundID.JUMP_LAND_FALL);
            LandCrash();
        }
    }

    private bool IsUpright(ObjRollInfo _info)
    {
        if (_info == null)
        {
            return true;
        }
        return IsUprightAngle(_info.mInAirHRollValue) && IsUprightAngle(_info.mInAirFlipValue);
    }

    private bool IsUprightAngle(float _angle)
    {
        float _a = Mathf.Abs(_angle) % 360f;
        return _a < LAND_ANGLE || _a > 360f - LAND_ANGLE;
    }

    /// <summary>
    /// A crash landing ends a challenge run (the challenge shows its last action red), and in the
    /// other runs the player is set back on the road.
    /// </summary>
    private void LandCrash()
    {
        switch (GameDataManager.instance.GameMode)
        {
            case GameModeEnum.Challenge:
                ChallengeManager.instance.LandCrash = true;
                state = PlayerStatesEnum.EnterEndZoon;
                ChallengeLevController.Static.RecordEnd();
                break;
            case GameModeEnum.ChallengeRespond:
                state = PlayerStatesEnum.EnterEndZoon;
                ChallengeLevController.Static.RespondPlayEnd();
                break;
            case GameModeEnum.Replay:
                ReplaySystem.instance.NoteLandCrash();
                state = PlayerStatesEnum.EnterEndZoon;
                ChallengeLevController.Static.ReplayEnd();
                break;
            default:
                state = PlayerStatesEnum.CrashByLand;
                break;
        }
    }

    /// <summary>
    /// Moves on and down under gravity; true when the player lands on the ground, on which it is then
    /// set.
    /// </summary>
    private bool Fall(float _dt, Vector3 _sideSpeed)
    {
        mController.Move(Forward * mSpeed * _dt + _sideSpeed * _dt);
        mVerticalSpeed -= mPlayerInfo.mGravity * _dt;
        float _fall = mVerticalSpeed * _dt;

        RaycastHit _hit;
        if (mVerticalSpeed <= 0f && FindGround(out _hit, -_fall))
        {
            mController.Move(new Vector3(0f, _hit.point.y + GROUND_OFFSET - transform.position.y, 0f));
            mVerticalSpeed = 0f;
            return true;
        }
        mController.Move(new Vector3(0f, _fall, 0f));
        return false;
    }
    #endregion

    #region Rail
    private void MountRail(ObjHitInfo _hitInfo)
    {
        mRailCollider = _hitInfo.mHitCollider;
        mIsCliffRail = _hitInfo.mIsCliffRail;
        mDropToLeft = _hitInfo.mDropToLeft;
        // The rail runs along its collider's forward axis, ridden the way the player is heading.
        Vector3 _dir = mRailCollider.transform.forward;
        if (Vector3.Dot(_dir, Forward) < 0f)
        {
            _dir = -_dir;
        }
        mRailDir = _dir.normalized;
        // The probes see a rail a little before it begins: the player mounts once it is over the rail.
        Vector3 _flat = new Vector3(mRailDir.x, 0f, mRailDir.z).normalized;
        Vector3 _onRail = mRailCollider.transform.position + _flat * Vector3.Dot(transform.position - mRailCollider.transform.position, _flat);
        RaycastHit _hit;
        if (!Physics.Raycast(new Vector3(_onRail.x, transform.position.y + RAIL_MOUNT_DIS, _onRail.z), Vector3.down, out _hit, 2f * RAIL_MOUNT_DIS) || _hit.collider != mRailCollider)
        {
            return;
        }
        state = PlayerStatesEnum.OnRail;
    }

    private void EnterRail()
    {
        mRailTime = 0f;
        mVerticalSpeed = 0f;
        mSpeed = RailSpeed();
        mYaw = Mathf.Atan2(mRailDir.x, mRailDir.z) * Mathf.Rad2Deg;

        // Onto the rail's line, then down on top of it.
        Vector3 _flat = new Vector3(mRailDir.x, 0f, mRailDir.z).normalized;
        Vector3 _center = mRailCollider.transform.position;
        Vector3 _pos = transform.position;
        Vector3 _onRail = _center + _flat * Vector3.Dot(_pos - _center, _flat);
        mController.Move(new Vector3(_onRail.x - _pos.x, 0f, _onRail.z - _pos.z));
        SnapToRail(RAIL_MOUNT_DIS, RAIL_MOUNT_DIS);
        transform.rotation = Quaternion.LookRotation(mRailDir);

        ShowMask(false);
        SoundController.mSoundEffect.Play(SoundID.RAIL_IMPACK);

        if (mTutorial)
        {
            TutorialManager.instance.JumpOnToRailSuccess();
            if (mInJumpToRailTutorialActive)
            {
                mInJumpToRailTutorialActive = false;
                TutorialManager.instance.HideJumpToRailTutorial();
            }
            if (TutorialManager.instance.CheckBalanceTutorialEnable())
            {
                TutorialManager.instance.ShowBalanceTutorial(TUTORIAL_SHOW_TIME);
            }
        }
    }

    private void RailUpdate(float _dt)
    {
        mRailTime += _dt;
        GameDataManager.instance.OnSlider();

        if (mCurInput.mJump)
        {
            LeaveRail(true);
            return;
        }

        mController.Move(mRailDir * mSpeed * _dt);
        if (!SnapToRail(GROUND_PROBE_UP, GROUND_SNAP_DIS))
        {
            // Past the rail's end.
            LeaveRail(false);
            return;
        }

        CaptureCoins();
        PlayerCamera.Static.ChangeToSposForRail(true);
    }

    /// <summary>
    /// The slide is scored by its time and speed. A jump leaves into the air; at the end the player
    /// drops off, from a cliff rail to its side.
    /// </summary>
    private void LeaveRail(bool _jump)
    {
        GameDataManager.instance.DropFromRail(mRailTime, mSpeed);
        if (BalanceTutorialActive)
        {
            BalanceTutorialActive = false;
            TutorialManager.instance.HideBalanceTutorial(true);
        }
        transform.rotation = Quaternion.Euler(0f, mYaw, 0f);

        if (_jump)
        {
            mVerticalSpeed = RAIL_JUMP_SPEED;
            SoundController.mSoundEffect.Play(SoundID.JUMP);
            state = PlayerStatesEnum.InAir;
        }
        else
        {
            mVerticalSpeed = 0f;
            mDropSide = Vector3.zero;
            if (mIsCliffRail)
            {
                mDropSide = Right * (mDropToLeft ? -1f : 1f) * mPlayerInfo.mHMoveSpeed;
            }
            state = PlayerStatesEnum.DropFromRail;
        }
    }

    private void DropUpdate(float _dt)
    {
        if (Fall(_dt, mDropSide))
        {
            SoundController.mSoundEffect.Play(SoundID.JUMP_LAND);
            state = PlayerStatesEnum.OnGround;
            return;
        }
        if (mStateTimer > MAX_AIR_TIME)
        {
            state = PlayerStatesEnum.CrashByHitBorder;
            return;
        }
        PlayerCamera.Static.ChangeToSpos(true, false, true);
    }

    /// <summary>
    /// Sets the player on top of the rail it rides, if the rail's top is between _above over its
    /// feet and _below under them.
    /// </summary>
    private bool SnapToRail(float _above, float _below)
    {
        RaycastHit _hit;
        if (Physics.Raycast(transform.position + Vector3.up * _above, Vector3.down, out _hit, _above + _below)
            && _hit.collider == mRailCollider)
        {
            mController.Move(new Vector3(0f, _hit.point.y + GROUND_OFFSET - transform.position.y, 0f));
            return true;
        }
        return false;
    }
    #endregion

    #region Crash
    private void EnterCrash()
    {
        mSpeed = 0f;
        mVerticalSpeed = 0f;
        mHorizontal = 0f;
        ShowMask(false);
        HidePlayer(true);
        if (mMask)
        {
            mMask.BlacMaskFadeInForCrash();
        }
        PlayerCamera.Static.ChangeToSpos(false);

        PlayerEnum _playerId = (PlayerEnum)mPlayerInfo.mId;
        if (_playerId == PlayerEnum.Cute_Girl)
        {
            SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_01_FAIL);
        }
        else if (_playerId == PlayerEnum.Bruno)
        {
            SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_02_FAIL);
        }
        else if (_playerId == PlayerEnum.Robot)
        {
            SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_03_FAIL);
        }
        else if (_playerId == PlayerEnum.Panda)
        {
            SoundController.mCharacterSoundEffect.Play(SoundID.CHARACTER_04_FAIL);
        }
    }

    /// <summary>
    /// Back on the road at the nearest respawn point, facing its way; the camera shows the player
    /// again when it is back in first person.
    /// </summary>
    private void Reborn()
    {
        if (RebornPointerManager.Static != null)
        {
            ObjRebornInfo _info = RebornPointerManager.Static.GetnearesReborntPoint(transform.position);
            mController.Move(_info.mRebornPos - transform.position);
            mYaw = _info.mRerornRotationY;
        }
        transform.rotation = Quaternion.Euler(0f, mYaw, 0f);
        mBody.localRotation = Quaternion.identity;
        if (mMask)
        {
            mMask.BlackMaskFadeOut(0.1f);
        }
        state = PlayerStatesEnum.OnGround;
    }
    #endregion

    #region Helpers
    private Vector3 Forward
    {
        get { return Quaternion.Euler(0f, mYaw, 0f) * Vector3.forward; }
    }

    private Vector3 Right
    {
        get { return Quaternion.Euler(0f, mYaw, 0f) * Vector3.right; }
    }

    private float GroundSpeed()
    {
        return mPlayerInfo.mSpeed + mEquipInfo.mSpeedPlus + GameDataManager.instance.SpeedBuffByEnergy;
    }

    private float RailSpeed()
    {
        return mPlayerInfo.mRailSpeed + GameDataManager.instance.SpeedBuffByEnergy;
    }

    /// <summary>
    /// The player's table row (in a replay the recorded player's) and the equipped ski of its ski
    /// type (in a replay the recorded ski), whose model under the player takes the ski's texture.
    /// </summary>
    private void InitConfig()
    {
        bool _replay = GameDataManager.instance.GameMode == GameModeEnum.Replay;
        PlayerEnum _playerId = GameDataManager.instance.CurrentPlayerId;
        if (_replay)
        {
            _playerId = ChallengeManager.instance.ReplayPlayerId;
        }
        mPlayerInfo = ClientTableDataManager.Instance.GetPlayerConfigInfoById((int)_playerId);

        if (_replay && ReplaySystem.instance.ReplayEquipId > 0)
        {
            mEquipId = ReplaySystem.instance.ReplayEquipId;
        }
        else if (mPlayerInfo.mSkiType == ClientTable.Eequipment.Skates)
        {
            mEquipId = GameDataManager.instance.CurrentSingleEquipId;
        }
        else
        {
            mEquipId = GameDataManager.instance.CurrentDoubleEquipId;
        }
        mEquipInfo = ClientTableDataManager.Instance.GetEquipInfo(mEquipId);

        Transform _ski = transform.Find(mPlayerInfo.mSkiObjName);
        if (null != _ski)
        {
            _ski.GetComponent<Renderer>().material.mainTexture = ResourceManager.Instance.GetSkiTextureById(mEquipId);
        }
    }

    private void TakeInput()
    {
        mCurInput = mInput;
        mInput = new ObjInputInfo();
        mInput.mHorizontal = mCurInput.mHorizontal;
        mInput.mVertical = mCurInput.mVertical;
    }

    /// <summary>
    /// Ground (road, ramp or the shadow) under the feet, looked for from GROUND_PROBE_UP above them
    /// down to _below under them.
    /// </summary>
    private bool FindGround(out RaycastHit _hit, float _below)
    {
        if (Physics.Raycast(transform.position + Vector3.up * GROUND_PROBE_UP, Vector3.down, out _hit, GROUND_PROBE_UP + _below))
        {
            return IsGround(_hit.collider);
        }
        return false;
    }

    private bool IsGround(Collider _collider)
    {
        return _collider.CompareTag(GameObjTag.TAG_ROAD)
            || _collider.CompareTag(GameObjTag.TAG_SLOP)
            || _collider.CompareTag(GameObjTag.TAG_SHADOW);
    }

    private void CaptureCoins()
    {
        for (int i = mCoins.Count - 1; i >= 0; i--)
        {
            GameObject _coin = mCoins[i];
            if (!_coin || !_coin.activeInHierarchy)
            {
                mCoins.RemoveAt(i);
                continue;
            }
            if (Vector3.Distance(_coin.transform.position, transform.position) <= mPlayerInfo.mCaptureCoinDis)
            {
                _coin.SetActive(false);
                mCoins.RemoveAt(i);
                GameDataManager.instance.CaptureCoin();
                SoundController.mSoundEffect.Play(SoundID.PICKUP_COIN);
            }
        }
    }

    private void CheckEndZoon()
    {
        if (mEndZoon == null)
        {
            return;
        }
        Vector3 _toEnd = mEndZoon.transform.position - transform.position;
        _toEnd.y = 0f;
        if (_toEnd.magnitude <= END_ZOON_DIS)
        {
            ReachEndZoon();
        }
    }

    /// <summary>
    /// The run is over: the scene's controller takes the end (and calls EnterEndZoon back).
    /// </summary>
    private void ReachEndZoon()
    {
        state = PlayerStatesEnum.EnterEndZoon;
        if (null != RoadFlag.Static)
        {
            RoadFlag.Static._WriteToJson();
        }

        switch (GameDataManager.instance.GameMode)
        {
            case GameModeEnum.Challenge:
                ChallengeLevController.Static.RecordEnd();
                break;
            case GameModeEnum.ChallengeRespond:
                ChallengeLevController.Static.RespondPlayEnd();
                break;
            case GameModeEnum.Replay:
                ChallengeLevController.Static.ReplayEnd();
                break;
            default:
                GameController.Static.PlayerEnterEndZoon();
                break;
        }
    }

    /// <summary>
    /// Debug levels: the ground path goes to RoadFlag and the air path to CoinDebug, a point every
    /// DEBUG_POS_TIME, where the level has them.
    /// </summary>
    private void AddDebugPos(float _dt, bool _inAir)
    {
        mDebugPosTimer += _dt;
        if (mDebugPosTimer < DEBUG_POS_TIME)
        {
            return;
        }
        mDebugPosTimer = 0f;
        if (!_inAir && null != RoadFlag.Static)
        {
            RoadFlag.Static.AddPosDebug(transform.position, mYaw);
        }
        if (_inAir && null != CoinDebug.Static)
        {
            CoinDebug.Static.AddPosDebug(transform.position);
        }
    }

    private void UpdateShadow()
    {
        if (mShadow == null)
        {
            return;
        }
        Vector3 _pos = transform.position;
        float _y = mShadow.transform.position.y;
        RaycastHit _hit;
        if (Physics.Raycast(_pos + Vector3.up * GROUND_PROBE_UP, Vector3.down, out _hit, SHADOW_DIS) && IsGround(_hit.collider))
        {
            _y = _hit.point.y + GROUND_OFFSET + mShadowOffset;
        }
        mShadow.Move(new Vector3(_pos.x, _y, _pos.z) - mShadow.transform.position);
    }

    /// <summary>
    /// A tutorial prompt on the ground slows the run for TUTORIAL_SHOW_TIME, or until the player
    /// turns for the turn prompt.
    /// </summary>
    private void UpdateTutorialTimer(float _dt)
    {
        if (GroundSlowMotionEnable || GroundSpeedEnable || GroundSlowMagneEnable || TutorialTurnActive)
        {
            mTutorialTimer += _dt;
            if (mTutorialTimer >= TUTORIAL_SHOW_TIME)
            {
                mTutorialTimer = 0f;
                GroundSlowMotionEnable = false;
                GroundSpeedEnable = false;
                GroundSlowMagneEnable = false;
                TutorialTurnActive = false;
            }
        }
        else
        {
            mTutorialTimer = 0f;
        }
    }

    private float TutorialTimeScale()
    {
        switch (state)
        {
            case PlayerStatesEnum.OnGround:
            case PlayerStatesEnum.OnDuck:
            case PlayerStatesEnum.OnSlop:
                if (GroundSlowMotionEnable || GroundSpeedEnable || GroundSlowMagneEnable || TutorialTurnActive || mInJumpToRailTutorialActive)
                {
                    return TUTORIAL_SLOW;
                }
                break;
            case PlayerStatesEnum.InAir:
                if (mInAirSpinTutorialActive || mInAirActionTutorialActive || mInAirActionSpinTutorialActive)
                {
                    return TUTORIAL_SLOW;
                }
                break;
            case PlayerStatesEnum.OnRail:
                if (BalanceTutorialActive)
                {
                    return TUTORIAL_SLOW;
                }
                break;
        }
        return 1f;
    }
    #endregion
}
