/*
 * Drives the in-game HUD from messages. Start registers this object with ObjMsgCenter, and from
 * then on InfoUpdate receives each message name with its data. It either writes text straight away
 * or starts an animator and sets a countdown. Update runs those countdowns and hides each panel
 * when its timer crosses zero. Update also eases the energy bar toward the cached fill amount and
 * level in steps of 0.01 per frame. Air-action names stack in three text lines, and DOTween
 * rotates their positions as new names arrive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UI_GameMain : MonoBehaviour, IObserver
{
    public GameObject mActionInfo;
    public GameObject mPlayingUI;             //Playing UI
    public GameObject mCounterUI;             //State: ready go

    public GameObject mObjEnergyEffect;       //Energy is full effect

    //energybar
    //graphics/ui_game_design/ui_game_design/cz_ui/energy_level_1 
    private Image mImgEnergyBar;
    /// <summary>
    /// One image per energy level, indexed by level. ShowEnegryBarByLev keeps only the image at the
    /// given level active and makes it mImgEnergyBar, so that field is only valid after that call.
    /// </summary>
    public List<Image> mLevImgEnergyBar;

    public Text mTxtEnergyScorePlus;


    //Time
    public Text mTxtTime;

    //Score:
    public Text mTxtScore;

    //Coin counter: 
    public Text mTxtCoinCounter;

    //------------Action steps-----------------
    //Name BG
    public Animator mAnimaActionNameBg;
    //Animte show lines
    //AKA offset y .  Y2 Y3 ---> 50, 100 (70,140)
    private float mPosy2 = 50;
    /// <summary>
    /// Local y targets for older lines: the newest line sits at y 0, the line just above it moves
    /// to mPosy2, and the line two steps above moves to mPosy3.
    /// </summary>
    private float mPosy3 = 100;
    //3 line:

    public Text mTxtActionInfo1;  //bottom
    public Text mTxtActionInfo2;
    public Text mTxtActionInfo3;

    //Rate Animators:
    public Animator mAnimaRate;
    public RawImage mImageIcon;
    public RawImage mImageIcon1;
    //Combo:
    public Animator mAnimaComboInfo;
    public Text mTxtComboName;

    //score and combo amount for air action:
    public Animator mAnimaComboScore;
    public Text mTxtCombScore1;


    //Jump form slop info:
    public Animator mAnimaJumpFromSlop;
    public Text mTxtJumpFromSlop;
    private IEnumerator mHideJumpInfo;

    //Time plus:
    public Animator mAnimaTimePlus;
    public Text mTxtTimePlusValue;
    //member data
    ObjMsgCenter msgCenter;


    //Timer: show or hide.
    private static float SHOW_RATE_ANIMA_DELAY = 0.5f;
    private static float SHOW_COMBO_ANIMA_DELAY = 0.5f;
    private static float SHOW_SCORE_ANIMA_DELAY = 1.2f;

    private float mShowRateTimer = 0.0f;
    private float mShowComboTimer = 0.0f;

    private float mShowScoreAnimaTimer = 0.0f;
    private float mShowTimePlusAnimaTimer = 0.0f;

    /// <summary>
    /// Counts completed air-action messages since the last reset. Values 1 to 3 fill the lines in
    /// order and higher values rotate them. A repeated message leaves the count unchanged, so its
    /// line is rewritten.
    /// </summary>
    private int mActionMsgIndex = 0;        //max line is 3, notify: show lines

    /// <summary>
    /// Latest score from MSG_SCORE_CHANGE. It reaches mTxtScore only when the action-score timer
    /// runs out in Update, so a score change without a later SetActionScore is not drawn.
    /// </summary>
    private int mCurrentScore;              //cache the data, will delay to show.

    //Local
    private float mEnergyBarFillAmount;     //file amount, delay to fill

    private int mEnegryLev;
    private int mEnegryPreLev;
    /// <summary>
    /// Set while the target level differs from the drawn level mEnegryPreLev. While it is set,
    /// Update animates the level switch and ignores mEnergyBarFillAmount.
    /// </summary>
    private bool enegryLevChange = false;

    void Start()
    {
        //Init My DataModel:
        InitDatamodel();

        mAnimaActionNameBg.gameObject.SetActive(false);
        mTxtActionInfo1.gameObject.SetActive(false);
        mTxtActionInfo2.gameObject.SetActive(false);
        mTxtActionInfo3.gameObject.SetActive(false);
        mActionInfo.SetActive(false);
        mAnimaRate.gameObject.SetActive(false);
        mAnimaComboInfo.gameObject.SetActive(false);
        mAnimaComboScore.gameObject.SetActive(false);
        mAnimaTimePlus.gameObject.SetActive(false);
        mAnimaJumpFromSlop.gameObject.SetActive(false);

        mPlayingUI.gameObject.SetActive(false);
        // With auto start off, the countdown panel stays hidden until MSG_GAME_START turns it on;
        // with auto start on, the player mask is hidden here instead.
        if (false == Constants.LEV_AUTO_START)
        {
            mCounterUI.SetActive(false);        //This will show up auto at first time
        }
        else
        {
            PlayerController.Static.ShowMask(false);
        }

        mTxtEnergyScorePlus.text = string.Empty;
        //Hide effect:
        if (mObjEnergyEffect)
        {
            mObjEnergyEffect.SetActive(false);
        }
        //hide all energy lev 1:
        ShowEnegryBarByLev(0);
        // The level 0 image must exist, because mImgEnergyBar is only assigned by
        // ShowEnegryBarByLev and is used on this line.
        mImgEnergyBar.fillAmount = 0.0f;

        mTxtCombScore1.text = string.Empty;
    }

    void Update()
    {
        //----------------- 1, Check energy bar--------------
        if (enegryLevChange)      //energg lev change
        {
            // On a rise, the old level's image fills by 0.01 per frame until it reaches 0.99, and
            // then the new level's image appears empty. Example: going from level 0 at fill 0.6 to
            // level 2, about 39 frames fill the level 0 image, then the level 2 image shows at 0
            // and level 1 is never drawn.
            if (mEnegryLev > mEnegryPreLev)    //rise
            {
                if (mImgEnergyBar.fillAmount < 0.99)
                {
                    ShowEnegryBarByLev(mEnegryPreLev);
                    mImgEnergyBar.fillAmount += 0.01f;
                }
                else
                {
                    //set fill amount
                    enegryLevChange = false;
                    //switch pic
                    ShowEnegryBarByLev(mEnegryLev);
                    //set energy back to zero
                    mImgEnergyBar.fillAmount = 0.0f;
                    //record current level
                    mEnegryPreLev = mEnegryLev;
                }
            }
            else if (mEnegryLev < mEnegryPreLev)    //fall
            {
                // A fall mirrors the rise: the old image drains by 0.01 per frame until it is at
                // 0.01 or below, and then the lower level's image is shown full at 1.0.
                if (mImgEnergyBar.fillAmount > 0.01)
                {
                    ShowEnegryBarByLev(mEnegryPreLev);
                    mImgEnergyBar.fillAmount -= 0.01f;
                }
                else
                {
                    enegryLevChange = false;
                    //switch pic
                    ShowEnegryBarByLev(mEnegryLev);
                    //set energy back to max
                    mImgEnergyBar.fillAmount = 1.0f;
                    //record current level
                    mEnegryPreLev = mEnegryLev;
                }
            }
        }
        else      //no energy change:
        {
            // Without a level switch, the bar steps 0.01 per frame toward mEnergyBarFillAmount and
            // stops once it is within 0.02 of it. For a target of 0.5 starting from 0.4, it stops
            // near 0.48. The full-energy glow is only checked while the bar is still moving.
            if (Mathf.Abs(mEnergyBarFillAmount - mImgEnergyBar.fillAmount) > 0.02)
            {
                if (mEnergyBarFillAmount > mImgEnergyBar.fillAmount)
                {
                    mImgEnergyBar.fillAmount += 0.01f;
                }
                else if (mEnergyBarFillAmount < mImgEnergyBar.fillAmount)
                {
                    mImgEnergyBar.fillAmount -= 0.01f;
                }

                //Energy full effect
                if (mObjEnergyEffect)
                {
                    // The glow turns on once the bar is above 0.9 and restarts its animation from
                    // frame 0; it stays on until the bar falls to 0.9 or below.
                    if ((1.0 - mImgEnergyBar.fillAmount) < 0.1 && !mObjEnergyEffect.activeInHierarchy)
                    {
                        mObjEnergyEffect.SetActive(true);
                        mObjEnergyEffect.GetComponent<Animator>().Play("Energy_Fulleffect", 0, 0.0f);
                    }
                    else if ((1.0 - mImgEnergyBar.fillAmount) >= 0.1)
                    {
                        mObjEnergyEffect.SetActive(false);

                    }
                }
            }
        }



        //2, Check Show: Rate Anima
        //Hide Rate
        if (mShowRateTimer > 0.0f)
        {
            // Each display timer below counts down by frame time and hides its panel on the frame
            // it reaches zero or less. A timer at zero is idle, and setting it again restarts the
            // full delay.
            mShowRateTimer -= Time.deltaTime;
            if (mShowRateTimer <= 0.0f)
            {
                mAnimaRate.gameObject.SetActive(false);
            }
        }

        //3, Check Combo Info:   
        if (mShowComboTimer > 0.0f)
        {
            mShowComboTimer -= Time.deltaTime;
            if (mShowComboTimer <= 0.0f)
            {
                mAnimaComboInfo.gameObject.SetActive(false);
            }
        }

        //4, Score > score UI
        if (mShowScoreAnimaTimer > 0.0f)
        {
            mShowScoreAnimaTimer -= Time.deltaTime;
            if (mShowScoreAnimaTimer <= 0.0f)
            {
                mAnimaComboScore.gameObject.SetActive(false);

                // The cached score is written only here, after the +score animation finishes.
                mTxtScore.text = mCurrentScore.ToString();
            }
        }

        //5, TimeTimePlus + UI
        if (mShowTimePlusAnimaTimer > 0.0f)
        {
            mShowTimePlusAnimaTimer -= Time.deltaTime;
            if (mShowTimePlusAnimaTimer <= 0.0f)
            {
                mAnimaTimePlus.gameObject.SetActive(false);

                mTxtTimePlusValue.text = mCurrentScore.ToString();
                // Extra time is handed to GameDataManager only when the +time animation ends, 1.2
                // seconds after SetTimePlus set the timer.
                GameDataManager.instance.AddTime();
            }
        }
    }

    /// <summary>
    /// Plays the countdown tick three times, one second apart, then the start sound one second
    /// after the last tick, three seconds in all. It is started by MSG_GAME_START together with the
    /// counter panel.
    /// </summary>
    IEnumerator PlaySound()
    {
        SoundController.mSoundEffect.Play(SoundID.COUNTDOWN_TIMER);

        yield return new WaitForSeconds(1.0f);
        SoundController.mSoundEffect.Play(SoundID.COUNTDOWN_TIMER);

        yield return new WaitForSeconds(1.0f);
        SoundController.mSoundEffect.Play(SoundID.COUNTDOWN_TIMER);

        yield return new WaitForSeconds(1.0f);
        SoundController.mSoundEffect.Play(SoundID.ROUND_START);
    }

    /// <summary>
    /// Stops the points loop half a second after the score change that started this coroutine.
    /// </summary>
    IEnumerator StopLoopSound()
    {
        yield return new WaitForSeconds(0.5f);
        SoundController.mSoundEffect.Stop("points_loop");
    }

    IEnumerator HideJumpInfo()
    {
        // A new jump message stops the copy of the message before, so each one shows its 2 seconds.
        yield return new WaitForSeconds(2.0f);
        mAnimaJumpFromSlop.gameObject.SetActive(false);
    }

    #region Init model: MVC
    //Init:
    private void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        // Registration is what routes messages to InfoUpdate; without it, none of the HUD elements
        // below are ever updated.
        msgCenter.Registe(this);
    }
    #endregion

    #region Observer: Data  update >> UI Update
    //Notify Info Update
    public void InfoUpdate(object data, string msgName)
    {

        //##1, NOTE Show Control:
        if (msgName == GameDataManager.MSG_HIDE_ACTION_INFO)
        {
            mActionInfo.SetActive(false);
        }


        //##2, Start FLag:------------------
        if (msgName == GameDataManager.MSG_GAME_START)
        {
            mCounterUI.SetActive(true);
            StartCoroutine(PlaySound());
        }

        //##3, Score Change : 
        if (msgName == GameDataManager.MSG_SCORE_CHANGE)
        {
            // Each branch casts data to the type its message carries, here an int, so a payload of
            // another type throws InvalidCastException.
            int _score = (int)data;
            mCurrentScore = _score;
            SoundController.mSoundEffect.Play(SoundID.POINTS_LOOP);
            StartCoroutine(StopLoopSound());
        }

        //##4, Energy Change: For auto upgrade
        if (msgName == GameDataManager.MSG_ENERGY_CHANGE)
        {
            // The new level is compared with mEnegryPreLev, the level currently drawn, not with
            // the previous message. Several messages during one animation therefore still end at
            // the latest level.
            ObjEnergyInfo _obj = (ObjEnergyInfo)data;
            mEnergyBarFillAmount = _obj.mEnergyBar;
            mEnegryLev = _obj.mLv;

            if (mEnegryLev != mEnegryPreLev)
            {
                enegryLevChange = true;
            }
            else
            {
                // Back at the shown level before a switch ended: the bar follows the energy again.
                enegryLevChange = false;
            }

            //text for mode
            if (_obj.mMode == GameModeEnum.Score)
            {
                if (_obj.mEnergyScoreBuff > 1.0f)
                {
                    // Score mode shows the buff only when it is above 1. For example, a buff of
                    // 1.5 gives the text for id 165 followed by " X1.5". Modes other than Score
                    // and Speed leave the text as it was.
                    mTxtEnergyScorePlus.text = TextManager.GetInstance().GetText(165) + " X" + _obj.mEnergyScoreBuff.ToString();
                }
                else
                {
                    mTxtEnergyScorePlus.text = string.Empty;
                }
            }
            else if (_obj.mMode == GameModeEnum.Speed)
            {
                if (_obj.mSpeedAdd > 0.0f)
                {
                    // Speed mode shows the speed bonus only when it is positive. For example, 2
                    // gives "+2" after the text for id 166.
                    mTxtEnergyScorePlus.text = TextManager.GetInstance().GetText(166) + "+" + _obj.mSpeedAdd.ToString();
                }
                else
                {
                    mTxtEnergyScorePlus.text = string.Empty;
                }
            }
        }

        //##6, Time Change: 
        if (msgName == GameDataManager.MSG_UPDATE_TIME)
        {
            // data is the already formatted time string. The first time update also swaps the
            // countdown panel for the playing panel, so it marks the end of the countdown.
            mTxtTime.text = (string)data;

            if (!mPlayingUI.gameObject.activeInHierarchy)
            {
                mPlayingUI.gameObject.SetActive(true);
            }

            if(mCounterUI.activeInHierarchy)
            {
                mCounterUI.SetActive(false);
            }

        }

        //##7, InAction type: Touch, air all, flip, slip 
        if (msgName == GameDataManager.MSG_INAIR_ACTION)
        {
            ObjActionMsgInfo _obj = (ObjActionMsgInfo)data;

            if (_obj.mIsComplete)
            {
                // A repeated message keeps the index, so ShowActionInfo rewrites the current line
                // in place. The zero check covers a repeated message right after a reset, which
                // would otherwise leave the index at 0 and match no line.
                if (!_obj.mSameMsg)
                {
                    mActionMsgIndex++;
                }
                //here a bug fix
                if (mActionMsgIndex == 0)
                {
                    mActionMsgIndex = 1;
                }
                ShowActionInfo(_obj.mMsgName);
            }
        }

        //##7, Show Rate
        if (msgName == GameDataManager.MSG_SHOW_RATE)
        {
            ResetActionInfo();        //if we got a rate. info reset
            SetRateIconByName((string)data);
        }

        //##9, Combo info
        if (msgName == GameDataManager.MSG_SHOW_COMBO_INFO)
        {
            SetComboInfo((ObjAddScoreInfo)data);
        }

        //##10, Show the acton score already in air
        if (msgName == GameDataManager.MSG_SHOW_ACTION_SCORE)
        {
            SetActionScore((int)data);
        }

        //##11, Show the actime Time Plus 
        if (msgName == GameDataManager.MSG_SHOW_TIME_PLUS)
        {
            SetTimePlus((int)data);
        }

        //##12,(MSG_GAME_END_SHOW_RESULT  and  MSG_GAME_END_SHOW_ACHIEVEMENT) Hide main UI: 
        if (msgName == GameDataManager.MSG_GAME_END_SHOW_RESULT || msgName == GameDataManager.MSG_GAME_END_SHOW_ACHIEVEMENT)
        {
            mPlayingUI.gameObject.SetActive(false);
        }


        //##13, Coin Capture: Data update
        if (msgName == GameDataManager.MSG_CAPTURE_COIN)
        {
            int coinCount = (int)data;
            mTxtCoinCounter.text = coinCount.ToString();
        }


        //##14, Jump evaluate:
        if (msgName == GameDataManager.MSG_NOTE_JUMP_EVALUATE)
        {
            JumpFromSlopEvaluate _eval = (JumpFromSlopEvaluate)data;

            if (_eval == JumpFromSlopEvaluate.Perfect)
            {
                mTxtJumpFromSlop.text = TextManager.GetInstance().GetText(173);
            }

            if (_eval == JumpFromSlopEvaluate.Early)
            {
                mTxtJumpFromSlop.text = TextManager.GetInstance().GetText(175);
            }

            if (_eval == JumpFromSlopEvaluate.Late)
            {
                mTxtJumpFromSlop.text = TextManager.GetInstance().GetText(174);
            }

            mAnimaJumpFromSlop.gameObject.SetActive(true);
            // Playing from normalized time 0 restarts the animation even when it is already
            // showing.
            mAnimaJumpFromSlop.Play("PlayerCamera_scoreplus", 0, 0.0f);

            //need to hide it....
            if (mHideJumpInfo != null)
            {
                StopCoroutine(mHideJumpInfo);
            }
            mHideJumpInfo = HideJumpInfo();
            StartCoroutine(mHideJumpInfo);
        }
    }

    //Set TimePlus
    private void SetTimePlus(int _timeAdd)
    {
        Debug.LogError("------_timeAdd-------:" + _timeAdd);

        // Zero or negative amounts show nothing and leave the timer as it was.
        if (_timeAdd > 0)
        {
            mAnimaTimePlus.gameObject.SetActive(true);
            mAnimaTimePlus.Play("scoreplusAnimation", 0, 0.0f);
            mTxtTimePlusValue.text = "+" + _timeAdd.ToString() + " sec";

            mShowTimePlusAnimaTimer = SHOW_SCORE_ANIMA_DELAY;
        }
    }

    //reset actionn:
    private void ResetActionInfo()
    {
        // Positions are set directly to 0, so the next sequence starts with every line in the
        // bottom slot.
        mActionMsgIndex = 0;
        //name
        mAnimaActionNameBg.gameObject.SetActive(false);

        //Step 2: reset
        mTxtActionInfo1.gameObject.SetActive(false);
        mTxtActionInfo2.gameObject.SetActive(false);
        mTxtActionInfo3.gameObject.SetActive(false);
        mTxtActionInfo1.gameObject.transform.localPosition = Vector3.zero;
        mTxtActionInfo2.gameObject.transform.localPosition = Vector3.zero;
        mTxtActionInfo3.gameObject.transform.localPosition = Vector3.zero;
    }

    //Show Info
    private void ShowActionInfo(string _info)
    {
        // A blank name still updates the lines below but leaves the action panel and the name
        // background as they were.
        if (string.Empty != _info.Trim())
        {
            // The name background is shown only when IsInairTutorialAndLand returns true;
            // otherwise the whole action panel is hidden.
            if (TutorialManager.instance.IsInairTutorialAndLand())
            {
                mActionInfo.SetActive(true);
                mAnimaActionNameBg.gameObject.SetActive(true);
                mAnimaActionNameBg.Play("PlayerCamera_skillname", 0, 0.0f);
            }
            else
            {
                mActionInfo.SetActive(false);
            }
        }

        if (1 == mActionMsgIndex)
        {
            mTxtActionInfo1.text = _info;
            mTxtActionInfo1.gameObject.SetActive(true);
            mTxtActionInfo2.gameObject.SetActive(false);
            mTxtActionInfo3.gameObject.SetActive(false);
        }
        else if (2 == mActionMsgIndex)
        {
            mTxtActionInfo2.text = _info;
            mTxtActionInfo1.gameObject.SetActive(true);
            mTxtActionInfo2.gameObject.SetActive(true);
            mTxtActionInfo3.gameObject.SetActive(false);
            DOTween.To(() => mTxtActionInfo1.transform.localPosition, y => mTxtActionInfo1.transform.localPosition = y, new Vector3(0, mPosy2, 0.0f), 0.1f);
        }
        else if (3 == mActionMsgIndex)
        {
            mTxtActionInfo3.text = _info;
            mTxtActionInfo1.gameObject.SetActive(true);
            mTxtActionInfo2.gameObject.SetActive(true);
            mTxtActionInfo3.gameObject.SetActive(true);
            DOTween.To(() => mTxtActionInfo1.transform.localPosition, y => mTxtActionInfo1.transform.localPosition = y, new Vector3(0, mPosy3, 0.0f), 0.1f);
            DOTween.To(() => mTxtActionInfo2.transform.localPosition, y => mTxtActionInfo2.transform.localPosition = y, new Vector3(0, mPosy2, 0.0f), 0.1f);
        }
        else if (mActionMsgIndex > 3)
        {
            mTxtActionInfo1.gameObject.SetActive(true);
            mTxtActionInfo2.gameObject.SetActive(true);
            mTxtActionInfo3.gameObject.SetActive(true);

            for (int i = 0; i < 10; i++)
            {
                //1
                if (mActionMsgIndex == i * 3 + 4)
                {
                    //need set pos first
                    SetPos1(_info);
                }
                else if (mActionMsgIndex == i * 3 + 5)
                {
                    SetPos2(_info);
                }
                else if (mActionMsgIndex == i * 3 + 6)
                {
                    SetPos3(_info);
                }
            }
        }
    }

    private void SetRateIconByName(string _name)
    {
        string path = "icon_" + _name;
        // A rate name "x" loads the texture at Resources path icon/icon_x. If no texture is found,
        // no icon is shown and the timer is not set.
        Texture _tex = Resources.Load("icon/" + path, typeof(Texture)) as Texture;
        if (null != _tex)
        {
            mImageIcon.texture = _tex;
            mImageIcon1.texture = _tex;

            mShowRateTimer = SHOW_RATE_ANIMA_DELAY;
            mAnimaRate.gameObject.SetActive(true);
            mAnimaRate.Play("PlayerCamera_ScoreEffect", 0, 0.0f);
        }
    }

    private void SetComboInfo(ObjAddScoreInfo _info)
    {
        //Play Anima.......
        mShowComboTimer = SHOW_COMBO_ANIMA_DELAY;
        mAnimaComboInfo.gameObject.SetActive(true);
        mAnimaComboInfo.Play("PlayerCamera_scoreplus", 0, 0.0f);

        if (_info.mAirAction)
        {
            // Air actions show the combo count, for example "Combo X3". Other actions show the
            // slider time with two decimals, so 1.256 gives "Time:1.26s".
            mTxtComboName.text = "Combo X" + _info.mComboCounter;
        }
        else
        {
            mTxtComboName.text = "Time:" + _info.mOnSliderTime.ToString("f2") + "s";
        }
    }

    private void SetActionScore(int _score)
    {
        mTxtCombScore1.text = "+" + _score.ToString();
        Debug.LogError("--SetActionScore----:" + _score);

        //Play Anima.......
        mAnimaComboScore.gameObject.SetActive(true);
        mAnimaComboScore.Play("mera_addscoreaddscore", 0, 0.0f);

        // Update hides this panel and writes the cached score after 1.2 seconds; a new score
        // within that time restarts the delay.
        mShowScoreAnimaTimer = SHOW_SCORE_ANIMA_DELAY;

    }



    //Set info line3
    private void SetPos3(string _info)
    {
        mTxtActionInfo3.transform.localPosition = Vector3.zero;
        mTxtActionInfo3.text = _info;

        DOTween.To(() => mTxtActionInfo1.transform.localPosition, y => mTxtActionInfo1.transform.localPosition = y, new Vector3(0, mPosy3, 0.0f), 0.1f);
        DOTween.To(() => mTxtActionInfo2.transform.localPosition, y => mTxtActionInfo2.transform.localPosition = y, new Vector3(0, mPosy2, 0.0f), 0.1f);
    }

    //Set info line2
    private void SetPos2(string _info)
    {
        mTxtActionInfo2.transform.localPosition = Vector3.zero;
        mTxtActionInfo2.text = _info;

        DOTween.To(() => mTxtActionInfo3.transform.localPosition, y => mTxtActionInfo3.transform.localPosition = y, new Vector3(0, mPosy3, 0.0f), 0.1f);
        DOTween.To(() => mTxtActionInfo1.transform.localPosition, y => mTxtActionInfo1.transform.localPosition = y, new Vector3(0, mPosy2, 0.0f), 0.1f);
    }

    //Set info line1
    private void SetPos1(string _info)
    {
        mTxtActionInfo1.transform.localPosition = Vector3.zero;
        mTxtActionInfo1.text = _info;

        DOTween.To(() => mTxtActionInfo2.transform.localPosition, y => mTxtActionInfo2.transform.localPosition = y, new Vector3(0, mPosy3, 0.0f), 0.1f);
        DOTween.To(() => mTxtActionInfo3.transform.localPosition, y => mTxtActionInfo3.transform.localPosition = y, new Vector3(0, mPosy2, 0.0f), 0.1f);
    }

    private void ShowEnegryBarByLev(int lev)
    {
        // Images whose index is not lev are hidden. If lev is outside the list, every image is
        // hidden and mImgEnergyBar keeps its previous image.
        for (int i = 0; i < mLevImgEnergyBar.Count; i++)
        {
            if (lev == i)
            {
                mLevImgEnergyBar[i].gameObject.SetActive(true);
                mImgEnergyBar = mLevImgEnergyBar[i];
            }
            else
            {
                mLevImgEnergyBar[i].gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
