/*
 * Moves a camera pivot between fixed local offsets and keeps the rig on the target with a yaw-only
 * rotation. Each frame, Update finds a target again if it has none or it is inactive, then
 * FollowTarget places the rig at the target's position and turns it toward the target's heading.
 * The ChangeTo* methods set the pivot's local position, either snapping it or lerping toward a
 * preset. They also set mBaseTurnSpeedSpeed, which FollowTarget uses as its turn rate, so the
 * chosen camera mode decides how quickly the view follows turns. mSwitchParam comes from
 * GameSetting's switch speed; 0 means snap, and any other value is a lerp rate multiplied by
 * deltaTime.
 */
using UnityEngine;

public class PlayerCamera : UnityStandardAssets.Cameras.PivotBasedCameraRig {
    /// <summary>
    /// Pivot local-space presets, not world positions. Every ChangeTo* method writes
    /// mPivot.transform.localPosition toward one of them.
    /// </summary>
    private Vector3 mFpos = new Vector3(-0.1f, 3.5f, -1.5f);

    private Vector3 mFposLowPos = new Vector3(-0.1f, 2f, -1f);

    private Vector3 mSpos = new Vector3(-0.1f, 3f, -5f);

    private Vector3 mReadyInairSpos = new Vector3(-0.1f, 1f, -5f);

    private Vector3 mInairSpos = new Vector3(-0.1f, 0.8f, -4.8f);

    private Vector3 mInAirLanding = new Vector3(-0.1f, 3.5f, -5f);

    private Vector3 mSposForRail = new Vector3(-0.1f, 2.5f, -6f);

    /// <summary>
    /// Must be assigned before any ChangeTo* method runs, because each of them dereferences it.
    /// </summary>
    public GameObject mPivot;

    [SerializeField]
    private bool m_FollowVelocity;

    /// <summary>
    /// Heading in degrees from the previous FollowTarget call. It starts at 0, so the first
    /// measured spin speed can be large.
    /// </summary>
    private float m_LastFlatAngle;

    private float m_CurrentTurnAmount;

    private float m_TurnSpeedVelocityChange;

    /// <summary>
    /// Turn rate factor for the Lerp in FollowTarget. 0 stops yaw following, because the Lerp then
    /// gets t = 0.
    /// </summary>
    private float mBaseTurnSpeedSpeed;

    /// <summary>
    /// Set in OnEnable, so it refers to the most recently enabled instance.
    /// </summary>
    public static PlayerCamera Static;

    /// <summary>
    /// 0 makes the ChangeTo* methods snap. Otherwise the lerp fraction each frame is deltaTime *
    /// mSwitchParam.
    /// </summary>
    private float mSwitchParam;

    [SerializeField]
    private float m_MoveSpeed = 3f;

    [SerializeField]
    private float m_TurnSpeed = 1f;

    [SerializeField]
    private float m_RollSpeed = 0.2f;

    [SerializeField]
    private bool m_FollowTilt = true;

    [SerializeField]
    private float m_SpinTurnLimit = 90f;

    [SerializeField]
    private float m_TargetVelocityLowerLimit = 4f;

    [SerializeField]
    private float m_SmoothTurnTime = 20.2f;

    /// <summary>
    /// Kept between frames so that the roll reference turns gradually.
    /// </summary>
    private Vector3 m_RollUp = Vector3.up;

    private bool mIsFLowPos;

    private bool mIsGameEnd;

    private bool mChangeToUpdate;

    private float mSwitchSlowParam = 5f;

    private float mSwitchMiddleParam = 10f;

    /// <summary>
    /// Read once when the object is constructed; Start and ChangeToFpos read GameSetting again.
    /// </summary>
    private CameraSwitchSpeed mCameraSwitchSpeed = (CameraSwitchSpeed)GameSetting.instance.CameraSwitchSpeed;

    private float playerRotationX;

    public Vector3 DuckPos {
        get {
            return mFposLowPos;
        }
    }

    public Vector3 Pos {
        get {
            return mFpos;
        }
    }

    private void OnEnable() {
        PlayerCamera.Static = this;
    }

    /// <summary>
    /// Overwrites the serialized values, so values set in the inspector for these fields do not
    /// apply once Start runs.
    /// </summary>
    private void Start() {
        this.m_MoveSpeed = 100f;
        this.m_TurnSpeed = 40f;
        this.m_RollSpeed = 30f;
        this.m_FollowVelocity = false;
        this.m_FollowTilt = false;
        this.m_SpinTurnLimit = 1f;
        this.m_TargetVelocityLowerLimit = 0f;
        this.m_SmoothTurnTime = 0.1f;
        this.mBaseTurnSpeedSpeed = this.m_TurnSpeed;
        this.mCameraSwitchSpeed = (CameraSwitchSpeed)GameSetting.instance.CameraSwitchSpeed;
        // Fast maps to 0 (snap), Middle to 10 and Slow to 5. An enum value not listed here leaves
        // mSwitchParam as it is.
        switch (this.mCameraSwitchSpeed) {
        case CameraSwitchSpeed.Fast: {
            this.mSwitchParam = 0;
            break;
        }

        case CameraSwitchSpeed.Middle: {
            this.mSwitchParam = this.mSwitchMiddleParam;
            break;
        }

        case CameraSwitchSpeed.Slow: {
            this.mSwitchParam = this.mSwitchSlowParam;
            break;
        }
        }
    }

    private void Update() {
        // FindAndTargetPlayer belongs to the base rig. It runs again every frame until an active
        // target is found.
        if (this.m_Target == null || !this.m_Target.gameObject.activeSelf) {
            this.FindAndTargetPlayer();
        }

        this.FollowTarget(Time.deltaTime);
    }

    public bool ChangeToUpdate {
        set { this.mChangeToUpdate = value; }
    }

    public void ActiveLowPos() {
        this.mIsFLowPos = true;
    }

    public void ResumeFromLowPos() {
        this.mIsFLowPos = false;
    }

    /// <summary>
    /// Reads the setting again on every call, so a change made during play takes effect on the next
    /// call. _init forces a snap.
    /// </summary>
    public void ChangeToFpos(bool _init) {
        this.mCameraSwitchSpeed = (CameraSwitchSpeed)GameSetting.instance.CameraSwitchSpeed;
        switch (this.mCameraSwitchSpeed) {
        case CameraSwitchSpeed.Fast: {
            this.mSwitchParam = 0;
            break;
        }

        case CameraSwitchSpeed.Middle: {
            this.mSwitchParam = this.mSwitchMiddleParam;
            break;
        }

        case CameraSwitchSpeed.Slow: {
            this.mSwitchParam = this.mSwitchSlowParam;
            break;
        }
        }

        float param = 0f;
        if (_init) {
            param = 0f;
        }
        else {
            param = mSwitchParam;
        }

        if (!this.mIsGameEnd) {
            this.mBaseTurnSpeedSpeed = this.m_TurnSpeed;
            if (this.mIsFLowPos) {
                if (param == 0) {
                    this.mPivot.transform.localPosition = this.mFposLowPos;
                }
                else {
                    // Moves a fraction deltaTime * param of the remaining distance each call. With
                    // Middle (10) and deltaTime 0.016 that is 16%.
                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mFposLowPos, Time.deltaTime * param);
                }
            }
            else {
                if (param == 0) {
                    this.mPivot.transform.localPosition = this.mFpos;
                }
                else {
                    // The lerp goal is mFpos lowered by 2 (y = 1.5), so the pivot dips while it
                    // moves in. The z check below finishes the move.
                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, new Vector3(this.mFpos.x, this.mFpos.y - 2f, this.mFpos.z), Time.deltaTime * param);
                }

                // Snaps once the pivot is within 1 unit in z behind mFpos, that is z > -2.5. From
                // mSpos (z = -5) this happens partway through the lerp. In the snap branch the
                // difference is 0, so every call except an _init call shows the mask.
                if (this.mFpos.z - this.mPivot.transform.localPosition.z < 1d && !_init) {
                    this.mPivot.transform.localPosition = this.mFpos;
                    PlayerController.Static.ShowMask(true);
                }
            }

            // mFposLowPos is about 1.58 from mFpos (dy 1.5, dz 0.5), so this condition is false
            // once the pivot has settled at the low position.
            if (Vector3.Distance(this.mPivot.transform.localPosition, this.mFpos) < 1f) {
                PlayerController.Static.HidePlayer(false);
            }
        }
    }

    /// <summary>
    /// Each branch snaps when the pivot is already within 0.1 in y of its goal. The lerp after a
    /// snap then has no effect, so the small remaining approach does not drag on.
    /// </summary>
    public void ChangeToFpos_Duck() {
        if (!this.mIsGameEnd) {
            this.mBaseTurnSpeedSpeed = this.m_TurnSpeed;
            if (this.mIsFLowPos) {
                // Low: snaps at y <= 2.1, because mFposLowPos.y is 2.
                if (this.mPivot.transform.localPosition.y <= this.mFposLowPos.y + 0.1f) {
                    this.mPivot.transform.localPosition = this.mFposLowPos;
                }

                this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mFposLowPos, Time.deltaTime * 10f);
            }
            else {
                // Normal: snaps at y > 3.4, because mFpos.y is 3.5.
                if (this.mPivot.transform.localPosition.y > this.mFpos.y - 0.1f) {
                    this.mPivot.transform.localPosition = this.mFpos;
                }

                this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mFpos, Time.deltaTime * 10f);
            }
        }
    }

    public void ChangePosForIntoAir() {
        // Subtracts 0.5 from the current height with no lower bound, so repeated calls lower the
        // pivot further each time.
        this.mPivot.transform.localPosition = new Vector3(this.mPivot.transform.localPosition.x, this.mPivot.transform.localPosition.y - 0.5f, this.mPivot.transform.localPosition.z);
    }

    public void ChangePosForLand() {
        // Only y moves, toward mFpos.y + 0.5 = 4. x and z keep their current values.
        this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, new Vector3(this.mPivot.transform.localPosition.x, this.mFpos.y + 0.5f, this.mPivot.transform.localPosition.z), Time.deltaTime * 10f);
    }

    /// <summary>
    /// _readyToAir takes precedence over _Inair. With param 0 or _IgnoreParam, only the plain mSpos
    /// case snaps; both air cases still lerp, at fixed rates of 3 and 20.
    /// </summary>
    public void ChangeToSpos(bool _followTurn, bool _IgnoreParam = false, bool _Inair = false, bool _readyToAir = false) {
        float param = this.mSwitchParam;
        if (!this.mIsGameEnd) {
            // _followTurn false sets the turn rate to 0, so FollowTarget stops turning the rig
            // while this mode is active.
            if (!_followTurn) {
                this.mBaseTurnSpeedSpeed = 0f;
            }
            else {
                this.mBaseTurnSpeedSpeed = this.m_TurnSpeed;
            }

            if (param == 0 || _IgnoreParam) {
                if (_readyToAir) {
                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mReadyInairSpos, Time.deltaTime * 3f);
                }
                else if (_Inair) {
                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mInairSpos, Time.deltaTime * 20f);
                }
                else {
                    this.mPivot.transform.localPosition = this.mSpos;
                }
            }
            else {
                if (_readyToAir) {
                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mReadyInairSpos, Time.deltaTime * param);
                }
                else if (_Inair) {
                    // The rate is tripled compared with the other goals. With Slow (5) and
                    // deltaTime 0.016 that is 24% of the remaining distance per call.
                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mInairSpos, Time.deltaTime * param * 3f);
                }
                else {

                    this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mSpos, Time.deltaTime * param);
                }
            }

            // While airborne, a road surface within 2.5 units below the pivot pushes the camera up
            // toward mInAirLanding so it does not drop into the ground. With the Fast setting
            // (param 0) it is placed there directly.
            if (_Inair) {
                // Down in the pivot's own frame, converted to world space, so the ray tilts with
                // the pivot.
                Vector3 forward = this.mPivot.transform.TransformDirection(Vector3.down);
                RaycastHit hit;
                if (Physics.Raycast(this.mPivot.transform.position, forward, out hit, 2.5f)) {
                    if (hit.collider.tag == GameObjTag.TAG_ROAD) {
                        Debug.LogError("---camera-------hit ground!!!!!----------------------");
                        this.mPivot.transform.localPosition = Vector3.Lerp(this.mPivot.transform.localPosition, this.mInAirLanding, param == 0 ? 1f : Time.deltaTime * param * 5f);
                    }
                }
            }
        }
    }

    public void ChangeToSposForRail(bool _followTurn) {
        // Read before the mIsGameEnd check, so it is updated even when the pivot is not moved.
        this.playerRotationX = PlayerController.Static.PlayerRotationX;

        if (!this.mIsGameEnd) {
            // Fixed turn rate on rails; the setting-based switch speed is not used here.
            this.mBaseTurnSpeedSpeed = 15f;
            if (this.playerRotationX > 15f) {
                // Raises the pivot by rotationX / 15. At 30 degrees, y = 2.5 + 2 = 4.5. Just above
                // 15 degrees, y is about 3.5, so the height jumps by about 1 at the threshold.
                this.mPivot.transform.localPosition = new Vector3(this.mSposForRail.x, this.mSposForRail.y + this.playerRotationX / 15, this.mSposForRail.z);
            }
            else {
                this.mPivot.transform.localPosition = this.mSposForRail;
            }
        }
    }

    protected override void FollowTarget(float deltaTime) {
        if (mIsGameEnd) {
            return;
        }

        // if no target, or no time passed then we quit early, as there is nothing to do
        if (!(deltaTime > 0f) || m_Target == null) {
            return;
        }

        // initialise some vars, we'll be modifying these in a moment
        var targetForward = m_Target.forward * 10f;
        var targetUp = m_Target.up * 10f;

        if (m_FollowVelocity && Application.isPlaying) {
        }
        else {
            // we're in 'follow rotation' mode, where the camera rig's rotation follows the object's rotation.

            // This section allows the camera to stop following the target's rotation when the target is spinning too fast.
            // eg when a car has been knocked into a spin. The camera will resume following the rotation
            // of the target when the target's angular velocity slows below the threshold.
            float currentFlatAngle = Mathf.Atan2(targetForward.x, targetForward.z) * Mathf.Rad2Deg;
            if (m_SpinTurnLimit > 0) {
                // Heading change in degrees per second. For example, 2 degrees in 0.02 s gives
                // 100.
                float targetSpinSpeed = Mathf.Abs(Mathf.DeltaAngle(m_LastFlatAngle, currentFlatAngle)) / deltaTime;

                // With the limit of 1 set in Start, a spin of 1 degree/s or more gives 0 and one
                // of 0.75 degrees/s or less gives 1, so nearly any turning lowers the desired
                // amount.
                float desiredTurnAmount = Mathf.InverseLerp(m_SpinTurnLimit, m_SpinTurnLimit * 0.75f, targetSpinSpeed);

                float turnReactSpeed = (m_CurrentTurnAmount > desiredTurnAmount ? .1f : 1);
                if (Application.isPlaying) {
                    // The target is scaled by 10, so the value ranges from 0 to 10. The smoothing
                    // time is 10 s when the amount falls and 100 s when it rises.
                    m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, desiredTurnAmount * 10f, ref m_TurnSpeedVelocityChange, turnReactSpeed * 100f);
                }
                else {
                    // for editor mode, smoothdamp won't work because it uses deltaTime internally
                    m_CurrentTurnAmount = desiredTurnAmount;
                }
            }
            else {
                // A spin limit of 0 or less turns spin detection off and keeps the full turn rate.
                m_CurrentTurnAmount = 1;
            }

            m_LastFlatAngle = currentFlatAngle;
        }

        // camera position moves towards target position:
        transform.position = m_Target.position;

        // camera's rotation is split into two parts, which can have independend speed settings:
        // rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
        if (!m_FollowTilt) {
            //決定是否跟著畫面角度傾斜
            targetForward.y = 0;
            // A target facing straight up or down leaves no horizontal heading after y is zeroed,
            // so the rig's current forward is used instead.
            if (targetForward.sqrMagnitude < float.Epsilon) {
                targetForward = transform.forward;
            }
        }

        //是指跟著這目標(targetForward)旋轉
        var rollRotation = Quaternion.LookRotation(targetForward, m_RollUp);

        // and aligning with the target object's up direction (i.e. its 'roll')
        m_RollUp = m_RollSpeed > 0 ? Vector3.Slerp(m_RollUp, targetUp, m_RollSpeed * deltaTime) : Vector3.up;

        // Quaternion.Lerp clamps t to 1. With the Start values, 40 * 10 * 0.016 * 2 = 12.8, so the
        // rig reaches the target heading at once, until spinning lowers m_CurrentTurnAmount.
        Quaternion tmpRotation = Quaternion.Lerp(transform.rotation, rollRotation, mBaseTurnSpeedSpeed * m_CurrentTurnAmount * deltaTime * 2f);

        // Keeps only the yaw, so pitch and any roll from m_RollUp never reach the rig's rotation.
        transform.rotation = Quaternion.Euler(0f, tmpRotation.eulerAngles.y, 0f);
    }
}
