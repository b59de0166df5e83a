/*
 * Shows a win or lose result panel in response to message-center notifications. Start registers
 * with ObjMsgCenter, and OnDestroy unregisters. InfoUpdate handles three messages. The show
 * message wires the OK buttons, moves the box into view and fills the text of the matching panel.
 * The hide message clears the listeners, moves the box away and turns both panels off. The dismiss
 * message deactivates the whole object. OK asks MessageboxManager to hide the box and then asks
 * BoardInfoManager to show board info.
 */
using UnityEngine;
/*
board result 를 띄워주는 metBox 에 달라 붙어있는 스크립트f
 */


using UnityEngine.UI;

public class Screen_Messagebox_board_handler : MonoBehaviour
    ,IObserver
{
    public GameObject mWin;
    public GameObject mLose;
    public Text mInfo_Win;
    public Text mInfo_Lose;

    public Button mBtn_Ok_Win;
    public Button mBtn_Ok_Lose;

    private MessageboxInfo mMessageInfo;

    private ObjMsgCenter msgCenter;


    // Use this for initialization
    void Start()
    {
        InitDatamodel();
        UI_Event _ev = UI_Event.Get(mBtn_Ok_Win);
        // OnMove serves both OK buttons, so hovering either one plays the same hover sound.
        _ev.onEnter = OnMove;

        _ev = UI_Event.Get(mBtn_Ok_Lose);
        _ev.onEnter = OnMove;
    }

    void OnMove(UnityEngine.EventSystems.PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InfoUpdate(object data, string msgName) {
        if (msgName == MessageboxManager.MEG_SHOW_BOARD_RESULT_MESSAGEBOX)
        {
            // The listeners of a show that had no hide are cleared first, so OK runs once.
            mBtn_Ok_Win.onClick.RemoveAllListeners();
            mBtn_Ok_Lose.onClick.RemoveAllListeners();
            mBtn_Ok_Win.onClick.AddListener(OnClickOK);
            mBtn_Ok_Lose.onClick.AddListener(OnClickOK);

            // The box is shown by moving it to y 16.5, not by activating it. Hiding moves it back
            // to y -20.
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 16.5f, this.transform.localPosition.z);

            // The data must be a MessageboxInfo, because its mType picks which panel UpdateInfo
            // turns on.
            mMessageInfo = data as MessageboxInfo;
            UpdateInfo();
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_POPOUT);
        }


        if (msgName == MessageboxManager.MEG_HIDE_BOARD_RESULT_MESSAGEBOX)
        {
            mBtn_Ok_Win.onClick.RemoveAllListeners();
            mBtn_Ok_Lose.onClick.RemoveAllListeners();

            this.transform.localPosition = new Vector3(this.transform.localPosition.x, -20.0f, this.transform.localPosition.z);
            mLose.SetActive(false);
            mWin.SetActive(false);
        }

        if (msgName == MessageboxManager.MEG_DIS_MESSAGEBOX)
        {
            this.gameObject.SetActive(false);
        }
    }


    void UpdateInfo()
    {
        // Win and ExpriedWin both show the win panel with mInfo, and Lose and ExpriedLose both
        // show the lose panel. Any other type leaves both panels as they were.
        if (mMessageInfo.mType == eType.Win)
        {
            mLose.SetActive(false);
            mWin.SetActive(true);
            mInfo_Win.text = mMessageInfo.mInfo;
        }
        else if (mMessageInfo.mType == eType.Lose)
        {
            mWin.SetActive(false);
            mLose.SetActive(true);
            mInfo_Lose.text = mMessageInfo.mInfo;
        }
        else if (mMessageInfo.mType == eType.ExpriedWin)
        {
            mWin.SetActive(true);
            mLose.SetActive(false);
            mInfo_Win.text = mMessageInfo.mInfo;
        }
        else if (mMessageInfo.mType == eType.ExpriedLose)
        {
            mWin.SetActive(false);
            mLose.SetActive(true);
            mInfo_Lose.text = mMessageInfo.mInfo;
        }        
    }

    void OnClickOK()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        // The result box is hidden first, and board info is shown after it.
        MessageboxManager.instance.HideBoardResultMessagebox();

        BoardInfoManager.instance.ShowBoardInfo();
    }

    void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    void OnDestroy()
    {
        // msgCenter is still null if Start never ran, and in that case there is nothing to
        // unregister.
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }




}
