/*
 * Sets up the pre-round challenge panel each time it is enabled. OnEnable loads the current board
 * item, picks which of the start, replay and previous-result controls to show from game mode,
 * replay counter and ReplayAgain, moves the panel under the scene object named SpawnPos, then
 * calls InitView. InitView fills in names and both "BOARD" scores, animating the opponent's newest
 * letter when their previous turn added one. GameStart hands off to the board handler to begin
 * play, and BtnContinueHandler closes the previous-result panel and shows the replay or start
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Screen_challenge_start_ui_handler : MonoBehaviour
{
    public GameObject objPreOpResult;
    public Text mTxtOpScore;
    public Text mTxtOpName;
    public Text mTxtMyScore;
    public Text mTxtMyName;
    public GameObject mObjOpAdd;
    public Text mTxtOpAddScore;
    public GameObject mObjMyAdd;
    public Text mTxtMyAddScore;

    public GameObject objBtnReplay;
    public GameObject objBtnReplayTxtNote;

    public GameObject objBtnStart;
    /// <summary>
    /// Local position the panel is placed at under SpawnPos on every enable.
    /// </summary>
    public Vector3 mPos;

    private GameObject mSpawnPos;
    private ChallengeLevController mController;
    public Screen_bord_ui_handler mBordUIhandler;

    /// <summary>
    /// Current board item, refreshed in OnEnable and read later by DelayShowScore.
    /// </summary>
    private ObjBoardItemInfo mCurrentInfo;

    private string mBoard = "BOARD";

    public Button mBtnStart;
    public Button mBtnWatch;
    public Button mBtnNext;

    public Text mTxtStartNote;

    void OnEnable()
    {
        mCurrentInfo = BoardInfoManager.instance.GetCurrentBoardItemInfo();

        // Every optional control is hidden first, so each enable starts from a known state before
        // the mode checks switch parts back on.
        objBtnReplay.SetActive(false);
        objBtnReplayTxtNote.SetActive(false);
        objBtnStart.SetActive(false);
        objPreOpResult.SetActive(false);

        mObjOpAdd.SetActive(false);
        mObjMyAdd.SetActive(false);
        if (GameDataManager.instance.GameMode == GameModeEnum.Replay)
        {
            // In Replay mode with a counter of 1, the replay button and note show unless
            // ReplayAgain is set. With any other counter, the previous opponent result panel shows
            // instead, again unless ReplayAgain is set. Other modes show only the start button.
            if (mCurrentInfo.mCounter == 1)
            {
                if (ChallengeManager.instance.ReplayAgain)
                {
                    objBtnReplay.SetActive(false);
                    objBtnReplayTxtNote.SetActive(false);
                }
                else
                {
                    objBtnReplay.SetActive(true);
                    objBtnReplayTxtNote.SetActive(true);
                }
                objPreOpResult.SetActive(false);
            }
            else
            {
                if (ChallengeManager.instance.ReplayAgain)
                {
                    objBtnReplay.SetActive(false);
                    objBtnReplayTxtNote.SetActive(false);
                    objPreOpResult.SetActive(false);
                }
                else
                {
                    objBtnReplay.SetActive(false);
                    objBtnReplayTxtNote.SetActive(false);
                    objPreOpResult.SetActive(true);
                }
            }
        }
        else
        {
            objBtnStart.SetActive(true);
        }

        mController = ChallengeLevController.Static;

        mSpawnPos = GameObject.Find("SpawnPos");
        // The panel becomes a child of SpawnPos, and its position and rotation are then set in
        // that parent's local space.
        this.transform.SetParent(mSpawnPos.transform);
        this.transform.localPosition = mPos;
        this.transform.localRotation = Quaternion.Euler(0, 0, 0);
        InitView();
    }

    public void InitView()
    {
        // The note text is looked up by id: one id for ChallengeRespond mode, another for every
        // other mode.
        if (GameDataManager.instance.GameMode == GameModeEnum.ChallengeRespond)
        {
            mTxtStartNote.text = TextManager.GetInstance().GetText(49);
        }
        else
        {
            mTxtStartNote.text = TextManager.GetInstance().GetText(51);
        }

        mTxtMyName.text = AccountService.Instance.Name;

        string _boardFlagStr = string.Empty;
        bool _isOpPreAdd = BoardInfoManager.instance.IsOpPreTurnAddScore();

        if (mCurrentInfo != null)
        {
            // When the local account started the board, the opponent is the challenger and the
            // starter score is the local player's; otherwise the roles swap.
            if (mCurrentInfo.mStarterUid == AccountService.Instance.UId)
            {
                mTxtOpName.text = mCurrentInfo.mChallengerName;
                _boardFlagStr = GetFlagStrByScore(mCurrentInfo.mChallengerScore);
                mTxtMyScore.text = mBoard.Substring(0, mCurrentInfo.mStarterScore);
                // If the opponent's previous turn added a letter, their score first shows one
                // letter fewer, e.g. a score of 4 shows "BOA" while the add panel shows "R".
                // DelayShowScore restores "BOAR" two seconds later.
                if (!_isOpPreAdd)
                {
                    mTxtOpScore.text = mBoard.Substring(0, mCurrentInfo.mChallengerScore);
                }
                else
                {
                    mTxtOpScore.text = mBoard.Substring(0, mCurrentInfo.mChallengerScore - 1); // "BOARD"
                }
            }
            else
            {
                mTxtOpName.text = mCurrentInfo.mStarterName;
                _boardFlagStr = GetFlagStrByScore(mCurrentInfo.mStarterScore);

                mTxtMyScore.text = mBoard.Substring(0, mCurrentInfo.mChallengerScore);
                if (!_isOpPreAdd)
                {
                    mTxtOpScore.text = mBoard.Substring(0, mCurrentInfo.mStarterScore);
                }
                else
                {
                    mTxtOpScore.text = mBoard.Substring(0, mCurrentInfo.mStarterScore-1); // "BOARD"
                }
            }

            if (_isOpPreAdd)
            {
                mObjOpAdd.SetActive(true);
                mTxtOpAddScore.text = _boardFlagStr;

                StartCoroutine(DelayShowScore());
            }

        }

        // These listeners are registered on every enable, but assigning onEnter replaces the
        // earlier handler, so hover sounds do not stack.
        UI_Event _eventListener = UI_Event.Get(mBtnStart);
        _eventListener.onEnter = OnMove;
        _eventListener = UI_Event.Get(mBtnWatch);
        _eventListener.onEnter = OnMove;
        _eventListener = UI_Event.Get(mBtnNext);
        _eventListener.onEnter = OnMove;
    }

    /// <summary>
    /// Picks the opponent side again by uid and writes their full score after the wait.
    /// </summary>
    IEnumerator DelayShowScore()
    {
        yield return new WaitForSeconds(2.0f);
        if (mCurrentInfo.mStarterUid == AccountService.Instance.UId)
        {
            mTxtOpScore.text = mBoard.Substring(0, mCurrentInfo.mChallengerScore);
        }
        else
        {
            mTxtOpScore.text = mBoard.Substring(0, mCurrentInfo.mStarterScore);
        }
    }

    public void GameStart()
    {
        // Roll info is reset before the panel hides. Play then starts through the board handler,
        // and that step is skipped when none is assigned.
        GameDataManager.instance.ResetRollInfo();

        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        this.gameObject.SetActive(false);
        if (null != mBordUIhandler)
        {
            mBordUIhandler.BtnPlayHandler();
        }
    }

    public void BtnContinueHandler()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        // Replay mode swaps the start button for the replay button and note, and other modes do
        // the reverse. Both paths close the previous result panel.
        if (GameDataManager.instance.GameMode == GameModeEnum.Replay)
        {
            objBtnStart.SetActive(false);
            objBtnReplay.SetActive(true);
            objBtnReplayTxtNote.SetActive(true);
        }
        else
        {
            objBtnStart.SetActive(true);
            objBtnReplay.SetActive(false);
            objBtnReplayTxtNote.SetActive(false);
        }
        objPreOpResult.SetActive(false);
    }
    
    /// <summary>
    /// Same mapping as on the respond screen: the letter at position _score in "BOARD", or empty
    /// for anything outside 1 to 5.
    /// </summary>
    private string GetFlagStrByScore(int _score)
    {
        string _flagStr = string.Empty;
        if (_score == 1)
        {
            _flagStr = "B";
        }

        if (_score == 2)
        {
            _flagStr = "O";
        }

        if (_score == 3)
        {
            _flagStr = "A";
        }

        if (_score == 4)
        {
            _flagStr = "R";
        }

        if (_score == 5)
        {
            _flagStr = "D";
        }

        return _flagStr;
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }
}
