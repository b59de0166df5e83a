using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One open challenge on the board: the opponent's name, both BOARD scores and the turn. The
/// board shows a playable row (the player's turn) in yellow and the others in blue; a click on a
/// playable row hides the board and asks whether to take the turn (eType.Board).
/// </summary>
public class UI_Board_Item : MonoBehaviour
{
    public Text mTxt_Name;
    public Text mTxt_MyScore;
    public Text mTxt_OpScore;
    public Text mTxt_Turn;
    public Button mBtn_Play;

    private ObjBoardItemInfo mInfo;

    /// <summary>
    /// Scores are letter counts of this word: a score of 2 shows "BO".
    /// </summary>
    private string mBoard = "BOARD";

    void Start()
    {
        UI_Event e = UI_Event.Get(mBtn_Play);
        e.onEnter = OnMove;

        mBtn_Play.onClick.AddListener(OnClickItem);
    }

    private void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InitItem(ObjBoardItemInfo _info)
    {
        mInfo = _info;
        // The scores are written from the player's side: mine first, the opponent's second.
        if (_info.mStarterUid == AccountService.Instance.UId)
        {
            mTxt_Name.text = _info.mChallengerName;
            mTxt_MyScore.text = mBoard.Substring(0, _info.mStarterScore);
            mTxt_OpScore.text = mBoard.Substring(0, _info.mChallengerScore);
        }
        else
        {
            mTxt_Name.text = _info.mStarterName;
            mTxt_MyScore.text = mBoard.Substring(0, _info.mChallengerScore);
            mTxt_OpScore.text = mBoard.Substring(0, _info.mStarterScore);
        }
        mTxt_Turn.text = TextManager.GetInstance().GetText(112) + _info.mCounter.ToString(); // "Turn:"
    }

    /// <summary>
    /// Yes fetches the opponent's run of challenge mId from mToUid and loads it; No and OK show the
    /// board again. A row of the opponent's turn does nothing.
    /// </summary>
    private void OnClickItem()
    {
        if (!mInfo.mCanPlay)
        {
            return;
        }

        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        BoardInfoManager.instance.HideBoardInfo();

        string _opName;
        MessageboxInfo info = new MessageboxInfo();
        info.mId = mInfo.mId;
        if (mInfo.mStarterUid == AccountService.Instance.UId)
        {
            info.mToUid = mInfo.mChallengerUid;
            _opName = mInfo.mChallengerName;
        }
        else
        {
            info.mToUid = mInfo.mStarterUid;
            _opName = mInfo.mStarterName;
        }
        info.mTitle = string.Empty;
        info.mInfo = StringFormatter.Format(TextManager.GetInstance().GetText(113), _opName);
        info.mStyle = eStyle.YesNo;
        info.mType = eType.Board;
        MessageboxManager.instance.ShowMessagebox(info);
    }
}
