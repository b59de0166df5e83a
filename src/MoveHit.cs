/*
 * Casts probe rays around the player each frame and reports what they hit to PlayerController.
 * Update picks probes by the player's state. On the ground or ducking, the left, right and front
 * probes look for walls, rails and duck obstacles. While jumping, or when the tutorial check
 * passes, the down, left and right probes look for a rail to latch onto. In the ground, jump, duck
 * and slope states a ray along the down probe looks for slopes. Start caches
 * PlayerController.Static, so that must already be set before Start runs.
 */
using UnityEngine;

public class MoveHit : MonoBehaviour
{
    public GameObject mObjLeftHit;
    public GameObject mObjRightHit;
    public GameObject mObjFrontHit;
    public GameObject mObjDownHit;
    /// <summary>
    /// Every state read and hit report in this class goes through this cached reference.
    /// </summary>
    private PlayerController mPlayer;

    /// <summary>
    /// Ray lengths in world units; rail probes reach twice as far as the movement probes.
    /// </summary>
    private static float HIT_LENGHT_FOR_MOVE = 2.0f;
    private static float HIT_LENGHT_FOR_RAIL = 4.0f;

    public static MoveHit Static;
//  Use this for initialization
  
    void Start ()
    {
        Static = this;
        mPlayer = PlayerController.Static;
        // The down probe sits 1.5 units up and is pitched 75 degrees about x, so its forward axis
        // points steeply down and ahead; rail and slope checks both cast along that axis.
        mObjDownHit.transform.localPosition = new Vector3(0, 1.5f, 0);
        mObjDownHit.transform.localRotation = Quaternion.Euler(75, 0, 0);
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (mPlayer.state == PlayerStatesEnum.OnGround || mPlayer.state == PlayerStatesEnum.OnDuck)
        {
            HitForMove();
        }

        if (mPlayer.state == PlayerStatesEnum.OnGroundJump)
        {
            HitForRail();
        }

        // This check ignores player state, so during a ground jump with the tutorial check
        // passing, rail probing runs twice in one frame.
        if (TutorialManager.instance.CheckJumpToRailTutorialEnable())   //教學關卡1
        {
            HitForRail();
        }

        if (mPlayer.state == PlayerStatesEnum.OnGround || mPlayer.state == PlayerStatesEnum.OnGroundJump || mPlayer.state == PlayerStatesEnum.OnDuck || mPlayer.state == PlayerStatesEnum.OnSlop)
        {
            // Null when nothing lies within 15 units or the hit isn't tagged as a slope.
            Slop mSlop = ObjHitTestForSlop(mObjDownHit);
            if (null != mSlop)
            {
                mPlayer.HitSlop(mSlop);
            }
            // Leaving a slope needs both road within 2 units below and no slope along the down
            // probe; only then is the slope state reset.
            if (mPlayer.state == PlayerStatesEnum.OnSlop)   //從坡道下來
            {
                bool mLandOnSlop = ObjHitTestForLand();
                if (mLandOnSlop && null == mSlop)
                {
                    Debug.LogError("----drop from slop!!!!!----");
                    mPlayer.ResetHitSlop();
                }
            }
        }
	}

    /// <summary>
    /// Casts 2 units along this transform's local down; only a road-tagged collider counts as
    /// ground.
    /// </summary>
    private bool ObjHitTestForLand()
    {
        bool mResult = false;
        Vector3 rayDirection = transform.TransformDirection(Vector3.down);
        Debug.DrawRay(transform.position, rayDirection, Color.green);
        RaycastHit hitInfo;
        if (Physics.Raycast(transform.position, rayDirection, out hitInfo, 2.0f))
        {
            if (hitInfo.collider.tag == GameObjTag.TAG_ROAD)
            {
                mResult = true;
            }
        }
        return mResult;
    }

    #region Move and jump
    void HitForMove()   //左右移動與翻滾判斷
    {
        ObjHitInfo mLeftHit = HitTest(mObjLeftHit);
        ObjHitInfo mRightHit = HitTest(mObjRightHit);
        ObjHitInfo mFrontHit = HitTest(mObjFrontHit);
        HitTestForMove(mLeftHit, mRightHit, mFrontHit);
    }

    /// <summary>
    /// Probes are tried in the order down, left, right, and the first rail hit wins; with no hit
    /// the player's target is set to null, clearing it on every such frame.
    /// </summary>
    void HitForRail()   //掛軌判斷
    {
        ObjHitInfo mDownHit = HitTestForRail(mObjDownHit);
        if (mDownHit.mIsHit)
        {
            mPlayer.SetJumpToTailTarget(mDownHit);
        }
        else
        {
            ObjHitInfo mLeftHit = HitTestForRail(mObjLeftHit);
            if (mLeftHit.mIsHit)
            {
                mPlayer.SetJumpToTailTarget(mLeftHit);
            }
            else
            {
                ObjHitInfo mRightHit = HitTestForRail(mObjRightHit);
                if (mRightHit.mIsHit)
                {
                    mPlayer.SetJumpToTailTarget(mRightHit);
                }
                else
                {
                    mPlayer.SetJumpToTailTarget(null);
                }
            }
        }
    }
    #endregion

    //碰撞偵測
    ObjHitInfo HitTest(GameObject _mObjHit)
    {
        // Built fresh per call, so every flag starts false and an unmatched tag returns an
        // all-false result.
        ObjHitInfo mObjHitInfo = new ObjHitInfo();
        Vector3 rayDirection = _mObjHit.transform.TransformDirection(Vector3.forward);
        RaycastHit hitInfo;
        if (Physics.Raycast(_mObjHit.transform.position, rayDirection, out hitInfo, MoveHit.HIT_LENGHT_FOR_MOVE))
        {
            if (hitInfo.collider.tag == GameObjTag.TAG_WALL
                || hitInfo.collider.tag == GameObjTag.TAG_RAIL
                || hitInfo.collider.tag == GameObjTag.TAG_ROAD
                || hitInfo.collider.tag == GameObjTag.TAG_ROCK
                || hitInfo.collider.tag == GameObjTag.TAG_DUCK
                || hitInfo.collider.tag == GameObjTag.TAG_DUCK_HANDRAIL)
            {
                if (hitInfo.collider.tag == GameObjTag.TAG_WALL
                    || hitInfo.collider.tag == GameObjTag.TAG_RAIL)
                {
                    // Only walls and rails block sideways movement, and only they record a hit
                    // distance.
                    mObjHitInfo.mIsHit = true;
                    mObjHitInfo.mDis = hitInfo.distance;                    
                }
                if (hitInfo.collider.tag == GameObjTag.TAG_ROCK)
                {
                    mObjHitInfo.mHitRock = true;
                }
                if (hitInfo.collider.tag == GameObjTag.TAG_DUCK)
                {
                    //20170803 為了教學模式計算晃動次數
                    if (mPlayer.state == PlayerStatesEnum.OnDuck)
                    {
                        TutorialManager.instance.DuckingSuccess();
                    }

                    // The flag is set whether or not the player was ducking, and deactivating the
                    // obstacle keeps it from being reported again next frame.
                    mObjHitInfo.mHitDucking = true;
                    hitInfo.collider.gameObject.SetActive(false);
                }
                if (hitInfo.collider.tag == GameObjTag.TAG_DUCK_HANDRAIL)
                {
                    mObjHitInfo.mHitDucking_Handrail = true;
                    // The handrail's parent is deactivated, taking the whole group out with it.
                    hitInfo.collider.gameObject.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        return mObjHitInfo;
    }

    void HitTestForMove(ObjHitInfo _leftHit, ObjHitInfo _rightHit, ObjHitInfo _frontHit)
    {        
        // Precedence is duck crash, then handrail crash, then a single side hit; when both sides
        // are blocked no call is made, so the player's previous hit state stands.
        if (_leftHit.mHitDucking || _rightHit.mHitDucking || _frontHit.mHitDucking)
        {
            mPlayer.CrashByDucking();
        }
        else if (_leftHit.mHitDucking_Handrail || _rightHit.mHitDucking_Handrail || _frontHit.mHitDucking_Handrail)
        {
            mPlayer.CrashByDuckingHandrail();
        }
        else if (_leftHit.mIsHit && !_rightHit.mIsHit)
        {
            mPlayer.LeftHit();
        }
        else if (!_leftHit.mIsHit && _rightHit.mIsHit)
        {
            mPlayer.RightHit();
        }
        else if (!_leftHit.mIsHit && !_rightHit.mIsHit)
        {
            mPlayer.ResetHit();
        }
    }

    #region Rail
    ObjHitInfo HitTestForRail(GameObject _mObjHit)
    {
        ObjHitInfo mObjHitInfo = new ObjHitInfo();
        Vector3 rayDirection = _mObjHit.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position, rayDirection, Color.green);
        RaycastHit hitInfo;
        if (Physics.Raycast(_mObjHit.transform.position, rayDirection, out hitInfo, MoveHit.HIT_LENGHT_FOR_RAIL))
        {
            if (hitInfo.collider.tag == GameObjTag.TAG_RAIL || hitInfo.collider.tag == GameObjTag.TAG_CLIFF_RAIL)
            {
                mObjHitInfo.mIsHit = true;

                // The spline mover is searched for on a RailView, then on a child named Pivot,
                // then on a Pivot under the collider's parent.
                SWS.splineMove mSplineMove = null;
                RailView railView = hitInfo.collider.transform.GetComponent<RailView>();
                if (null != railView)
                {
                    mSplineMove = railView.mMove;
                }
                else if (null != hitInfo.collider.gameObject.transform.Find("Pivot"))
                {
                    mSplineMove = hitInfo.collider.gameObject.transform.Find("Pivot").GetComponent<SWS.splineMove>();
                }
                else if (null != hitInfo.collider.gameObject.transform.parent)
                {
                    mSplineMove = hitInfo.collider.gameObject.transform.parent.transform.Find("Pivot").GetComponent<SWS.splineMove>();
                }

                if (null != mSplineMove)
                {
                    mSplineMove.moveToPath = false;
                    // For cliff rails the drop side comes from the CliffRail component on the
                    // spline mover's object.
                    if (hitInfo.collider.tag == GameObjTag.TAG_CLIFF_RAIL)  //懸崖掛軌
                    {
                        mObjHitInfo.mIsCliffRail = true;
                        CliffRail _CliffRail = mSplineMove.gameObject.GetComponent<CliffRail>();
                        mObjHitInfo.mDropToLeft = _CliffRail.mDropToLeft;
                    }
                }
                // The collider is recorded even when no spline mover was found, so callers may get
                // a hit with a null mMove.
                mObjHitInfo.mHitCollider = hitInfo.collider;
                mObjHitInfo.mMove = mSplineMove;                
            }
        }

        return mObjHitInfo;
    }
    #endregion

    //坡道
    #region Slop
    Slop ObjHitTestForSlop(GameObject _mObjHit)
    {
        // The ray starts at this transform, not at the probe, and only borrows the probe's forward
        // direction.
        Slop mResult = null;
        Vector3 rayDirection = _mObjHit.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position, rayDirection, Color.green);
        RaycastHit hitInfo;
        if (Physics.Raycast(transform.position, rayDirection, out hitInfo, 15.0f))
        {
            if (hitInfo.collider.CompareTag(GameObjTag.TAG_SLOP))
            {
                mResult = hitInfo.collider.gameObject.GetComponent<Slop>();
            }
            else
            {
                mResult = null;
            }
        }
        return mResult;
    }
    #endregion
}

/// <summary>
/// Result of one probe: HitTest fills the hit, distance and obstacle flags; HitTestForRail fills
/// the hit, cliff-rail data, spline mover and collider.
/// </summary>
public class ObjHitInfo
{
    public bool mIsHit;
    public float mDis;
    public bool mHitRock;
    public bool mHitDucking;
    public bool mHitDucking_Handrail;
    public bool mIsCliffRail;
    public SWS.splineMove mMove;
    public Collider mHitCollider;
    public bool mDropToLeft;
}
