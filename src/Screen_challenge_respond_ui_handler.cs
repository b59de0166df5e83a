/*
 * Drives the challenge-respond screen. Start fills in both player names and hooks up hover sounds.
 * ShowResult lists the opponent's replayed actions beside the local player's and reveals success
 * or failure after a delay. BtnContinueShowScoreHandler swaps to the board view and spells each
 * score as a prefix of "BOARD", and BtnContinueHandler leaves for the Room or Challenge level.
 * ChallengeManager and ReplaySystem supply all match data. The only state kept here is mMyScore,
 * which the score button stores for the delayed reveal, and Start hides the board panel, so the
 * action-list panel shows until the score button swaps them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class Screen_challenge_respond_ui_handler : MonoBehaviour
{
    /// <summary>
    /// Slot objects for the opponent's replayed actions, each with a child named "text". ShowResult
    /// indexes it by action position, so it needs a slot for every replay action.
    /// </summary>
    public List<GameObject> mLeftActionList;
    /// <summary>
    /// Same layout for the local player's actions, indexed by position in GetMyActionList.
    /// </summary>
    public List<GameObject> mRightActionList;

    public GameObject mObjSuccess;
    public GameObject mObjFail;

    public GameObject mActionListResult;
    public GameObject mBoardResult;

    public GameObject mLeftBoardAnima;
    public Text mtxtBoardLeft;

    public GameObject mRightBoardAnima;
    public Text mBoardAnimaScoreTxt;
    public Text mtxtBoardRight;

    public Text mtxtOpName;
    public Text mtxtMyName;

    public Text mtxtResultOpName;
    public Text mtxtResultMyName;

    /// <summary>
    /// Set by BtnContinueShowScoreHandler so DelayShowScore can write the full score after its
    /// wait.
    /// </summary>
    private int mMyScore;

    /// <summary>
    /// Score letters: a score of n shows the first n characters, e.g. 3 gives "BOA".
    /// </summary>
    private string mBoard = "BOARD";

    public Button mBtnContinue;
    public Button mBtnNext;
    void Start()
    {
        mBoardResult.SetActive(false);

        mLeftBoardAnima.SetActive(false);
        mRightBoardAnima.SetActive(false);

        mtxtBoardLeft.text = string.Empty;
        mtxtBoardRight.text = string.Empty;

        ObjBoardItemInfo info = ChallengeManager.instance.CurrentChanllengeInfo;
        if (info != null)
        {
            // Whichever side's uid is the local account counts as the local player, and the
            // opponent labels get the other side's name.
            if (info.mStarterUid == AccountService.Instance.UId)
            {
                mtxtOpName.text = info.mChallengerName;
                mtxtResultOpName.text = info.mChallengerName;
            }
            else
            {
                mtxtOpName.text = info.mStarterName;
                mtxtResultOpName.text = info.mStarterName;
            }
        }
        else
        {
            // Without current challenge info, both opponent labels get a placeholder name.
            mtxtOpName.text = "debug_player";
            mtxtResultOpName.text = "debug_player";
        }

        mtxtMyName.text = CacheData.Instance.GetPlayerName();
        mtxtResultMyName.text = AccountService.Instance.Name;

        // Hovering over either button plays the menu hover sound via OnMove. Assigning onEnter
        // replaces any earlier handler rather than adding one.
        UI_Event _eventListener = UI_Event.Get(mBtnContinue);
        _eventListener.onEnter = OnMove;
        _eventListener = UI_Event.Get(mBtnNext);
        _eventListener.onEnter = OnMove;
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void BtnContinueShowScoreHandler()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        Debug.LogError("---BtnContinueHandler----");

        mBoardResult.SetActive(true);
        mActionListResult.SetActive(false);

        int _opBoardScore = ChallengeManager.instance.OpBoardScore;
        int _myBoardScore = ChallengeManager.instance.MyBoardScore;
        mMyScore = _myBoardScore;

        bool _same = ChallengeManager.instance.RespondSame;
        // When the response did not match, the local player gains a letter. The board first shows
        // one letter fewer, the new letter plays on the animated panel, and DelayShowScore fills
        // in the full word after two seconds. Example: score 3 shows "BO", animates "A", then
        // shows "BOA".
        if (!_same)
        {
            mRightBoardAnima.SetActive(true);
            Debug.LogError("-myBoardScore---:" + _myBoardScore);
            mtxtBoardRight.text = mBoard.Substring(0, _myBoardScore - 1);

            string _boardFlagStr = GetFlagStrByScore(_myBoardScore);
            if (null != mBoardAnimaScoreTxt)
            {
                mBoardAnimaScoreTxt.text = _boardFlagStr;
            }

            StartCoroutine(DelayShowScore());
        }
        else
        {
            // A matching response shows the score at once, with no animation.
            mtxtBoardRight.text = mBoard.Substring(0, _myBoardScore);
        }

        mtxtBoardLeft.text = mBoard.Substring(0, _opBoardScore);
    }

    /// <summary>
    /// Runs two seconds after the score button and reads mMyScore rather than asking
    /// ChallengeManager again.
    /// </summary>
    IEnumerator DelayShowScore()
    {
        yield return new WaitForSeconds(2.0f);
        mtxtBoardRight.text = mBoard.Substring(0, mMyScore);
    }

    public void BtnContinueHandler()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        Debug.LogError("----SendChallengeData!!!!!--");
        int _myBoardScore = ChallengeManager.instance.MyBoardScore;
        // Five is the full length of mBoard, so a spelled-out word returns to the Room level with
        // the board UI shown and no game mode. Any other score loads another Challenge round.
        if (_myBoardScore == 5)
        {
            ChallengeLevController.Static.ShowLoading();
            ChallengeManager.instance.PlayType = ChallengePlayType.eChallenge;
            GameDataManager.instance.GameMode = GameModeEnum.None;
            ObjMsgCenter.instance.UnRegisteAll();
            UIManager.instance.ShowBoard = true;
            BoardLevBgm.Static.Stop();
            // LevelManager.LoadLevel is called with the target first, and the Unity scene name is
            // then looked up from LevelManager's current level.
            LevelManager.Instance.LoadLevel(Level.Room);
            Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
        }
        else
        {
            ChallengeManager.instance.PlayType = ChallengePlayType.eChallenge;
            GameDataManager.instance.GameMode = GameModeEnum.Challenge;
            ObjMsgCenter.instance.UnRegisteAll();
            LevelManager.Instance.LoadLevel(Level.Challenge);
            Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
        }
    }

    public void ShowResult()
    {
        Debug.LogError("******ShowResult!!!!**********");
        mObjSuccess.SetActive(false);
        mObjFail.SetActive(false);
        // When the replay recorded a land crash, the final replayed action is dropped before
        // display.
        List<ObjActionMsgInfo> replayActionList = ChallengeManager.instance.GetReplayFileActionList(false);
        bool _isCrash = ReplaySystem.instance.IsReplayLandCrash;
        if (_isCrash && replayActionList.Count > 0)
        {
            replayActionList.RemoveAt(replayActionList.Count - 1);
        }

        List<ObjActionMsgInfo> myActionList = ChallengeManager.instance.GetMyActionList(false);
        //刷选对方执行的action
        for (int i = 0; i < mLeftActionList.Count; i++)
        {
            mLeftActionList[i].SetActive(false);
        }
        // ActionCompleteFlag is read in step with the replay list: flag i decides whether replay
        // action i gets its slot shown, and only a value of 1 shows it.
        List<int> flagList = ReplaySystem.instance.ActionCompleteFlag;
        // This check comes after replayActionList.Count has already been read above, so it only
        // guards the loop.
        if (replayActionList != null)
        {
            for (int i = 0; i < replayActionList.Count; i++)
            {
                if (flagList[i] == 1)
                {
                    mLeftActionList[i].SetActive(true);
                    Text _actionName = mLeftActionList[i].transform.Find("text").GetComponent<Text>();
                    _actionName.text = replayActionList[i].mMsgName;
                }
            }
        }
        //我执行的action
        for (int i = 0; i < mRightActionList.Count; i++)
        {
            mRightActionList[i].SetActive(false);
        }
        if (myActionList != null)
        {
            for (int i = 0; i < myActionList.Count; i++)
            {
                mRightActionList[i].SetActive(true);
                Text _actionName = mRightActionList[i].transform.Find("text").GetComponent<Text>();
                _actionName.text = myActionList[i].mMsgName;
                // Actions marked as hitting a replay action turn green; the others keep the
                // label's current colour.
                if (myActionList[i].mHitReplayAction)
                {
                    _actionName.color = Color.green;
                }
            }
        }

        // The wait is two seconds plus 0.2 s per action in the longer list, e.g. 5 replay and 3
        // own actions give 2 + 5 × 0.2 = 3 seconds.
        float _timeDelay = 2.0f;
        if (replayActionList.Count > myActionList.Count)
        {
            _timeDelay += replayActionList.Count * 0.2f;
        }
        else
        {
            _timeDelay += myActionList.Count * 0.2f;
        }
        bool _same = ChallengeManager.instance.RespondSame;
        StartCoroutine(DelayShowResult(_same, _timeDelay));
    }

    /// <summary>
    /// Plays the same sound for both outcomes, then shows the success or fail object chosen by
    /// RespondSame.
    /// </summary>
    IEnumerator DelayShowResult(bool _same, float _time)
    {
        yield return new WaitForSeconds(_time);
        SoundController.mSoundEffect.Play(SoundID.TUTORIAL_SUCCESS);
        if (_same)
        {
            mObjSuccess.SetActive(true);
        }
        else
        {
            mObjFail.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the letter of mBoard at position _score (1 gives "B", 5 gives "D"). Any other value
    /// gives an empty string.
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
}
