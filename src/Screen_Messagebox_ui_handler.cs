/*
 * Drives one reusable message box. It listens on the shared message center for show, hide, disable
 * and tutorial-complete messages. It fills the title, text and buttons from a MessageboxInfo, and
 * sends each button press to the game action that matches the box's type. Show messages attach the
 * click handlers and the hide message removes them with RemoveAllListeners, so each show should be
 * followed by a hide before the next show. Showing and hiding move the panel's local position, and
 * only the disable message turns the object off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class Screen_Messagebox_ui_handler : MonoBehaviour, IObserver
{
    public Text mTitle;
    public Text mInfo;

    public Button mBtn_Yes;
    public Button mBtn_No;
    public Button mBtn_Ok;

    /// <summary>
    /// The box currently shown. Each show message sets it, and UpdateInfo and all three click
    /// handlers read it, so none of them may run before a show message has arrived.
    /// </summary>
    private MessageboxInfo mMessageInfo;
    /// <summary>
    /// Kept so OnDestroy can unregister from the same center that InitDatamodel registered with.
    /// </summary>
    private ObjMsgCenter msgCenter;

    /// <summary>
    /// Registers with the message center and gives every button the hover sound once. Click
    /// handlers are attached separately on each show message.
    /// </summary>
    void Awake()
    {

        InitDatamodel();


        UI_Event _eventListener = UI_Event.Get(mBtn_Yes);
        _eventListener.onEnter = this.OnMove;

        _eventListener = UI_Event.Get(mBtn_No);
        _eventListener.onEnter = this.OnMove;

        _eventListener = UI_Event.Get(mBtn_Ok);
        _eventListener.onEnter = this.OnMove;
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InfoUpdate(object data, string msgName)
    {
        // A show message wires all three click handlers. UpdateInfo then hides the buttons the
        // style does not use, so those handlers stay attached but cannot be pressed.
        if (msgName == MessageboxManager.MEG_SHOW_MESSAGEBOX)
        {
            mBtn_Yes.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClickYes));
            mBtn_No.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClickNo));
            mBtn_Ok.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClickOK));

            // The cast uses 'as', so data that is not a MessageboxInfo leaves mMessageInfo null
            // and the type check below throws.
            mMessageInfo = (data as MessageboxInfo);
            // GiveUp and ChallengeRetry boxes get a fixed position with all three coordinates set.
            // Every other type keeps its x and z and only moves to y 10.
            if (mMessageInfo.mType == eType.GiveUp || mMessageInfo.mType == eType.ChallengeRetry)
            {
                transform.localPosition = new Vector3(0, -5.4f, 2.44f);
            }
            else
            { 
                transform.localPosition = new Vector3(transform.localPosition.x, 10f, transform.localPosition.z);
                
            }
            // Internet_Board also hides the mode UI. Its OK branch restarts the network manager
            // and shows the mode UI again.
            if (mMessageInfo.mType == eType.Internet_Board)
            {
                UIManager.instance.HideModeUI();
            }
            UpdateInfo();

            SoundController.mSoundEffect.Play(SoundID.UI_MENU_POPOUT);
        }
        // Hide removes every click listener, including any mEvent that UpdateInfo added to Yes. It
        // moves the panel to y -50 but leaves it active.
        if (msgName == MessageboxManager.MEG_HIDE_MESSAGEBOX)
        {
            mBtn_Yes.onClick.RemoveAllListeners();
            mBtn_No.onClick.RemoveAllListeners();
            mBtn_Ok.onClick.RemoveAllListeners();

            transform.localPosition = new Vector3(transform.localPosition.x, -50f, transform.localPosition.z);
        }
        // Disable is the only message that deactivates the object. It leaves the listeners and the
        // position as they are.
        if (msgName == MessageboxManager.MEG_DIS_MESSAGEBOX)
        {
            this.gameObject.SetActive(false);
        }
        // The tutorial-complete variant attaches only the OK handler and places the box at y 1.
        // Unlike the normal show, it sets no position by type and plays no pop-out sound.
        if (msgName == MessageboxManager.MEG_SHOW_TUT_COMPLETE_MESSAGEBOX)
        {
            mBtn_Ok.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClickOK));

            mMessageInfo = (data as MessageboxInfo);
            transform.localPosition = new Vector3(transform.localPosition.x, 1f, transform.localPosition.z);
            UpdateInfo();
        }
    }

    /// <summary>
    /// Chooses the visible buttons from mStyle and copies the title and text. A style that matches
    /// no case changes nothing, so the previous box's texts and buttons stay.
    /// </summary>
    private void UpdateInfo()
    {
        switch (mMessageInfo.mStyle)
        {
            case eStyle.NoButton:
                mBtn_No.gameObject.SetActive(false);
                mBtn_Yes.gameObject.SetActive(false);
                mBtn_Ok.gameObject.SetActive(false);
                mTitle.text = mMessageInfo.mTitle;
                mInfo.text = mMessageInfo.mInfo;
                break;
            case eStyle.YesNo:
                mBtn_No.gameObject.SetActive(true);
                mBtn_Yes.gameObject.SetActive(true);
                mBtn_Ok.gameObject.SetActive(false);
                mTitle.text = mMessageInfo.mTitle;
                mInfo.text = mMessageInfo.mInfo;
                // For YesNo boxes the caller's optional mEvent is attached to Yes next to
                // OnClickYes, so pressing Yes runs both. The hide message removes it along with
                // the rest.
                if (mMessageInfo.mEvent != null)
                {
                    mBtn_Yes.onClick.AddListener(mMessageInfo.mEvent);
                }

                break;
            case eStyle.OK:
                mBtn_No.gameObject.SetActive(false);
                mBtn_Yes.gameObject.SetActive(false);
                mBtn_Ok.gameObject.SetActive(true);
                mTitle.text = mMessageInfo.mTitle;
                mInfo.text = mMessageInfo.mInfo;
                break;
        }
    }


    #region Button Event

    /// <summary>
    /// Picks the unlock sound for Equip, Character and Skin boxes and hides the box for every type
    /// except PurchaseOnGame. It then runs the branch for the box's type. Types with no branch only
    /// play the sound and hide the box.
    /// </summary>
    private void OnClickYes()
    {
        if (mMessageInfo.mType == eType.Equip || mMessageInfo.mType == eType.Character || mMessageInfo.mType == eType.Skin)
            SoundController.mSoundEffect.Play(SoundID.UI_UNLOCK_ITEM);
        else 
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);

        if(mMessageInfo.mType != eType.PurchaseOnGame)
            MessageboxManager.instance.HideMessagebox();


        // PvP starts a challenge against the player whose id is mId, switches to Challenge mode
        // and loads the challenge scene. It then drops every observer from the message center,
        // this one included, and starts the board music.
        if (mMessageInfo.mType == eType.PvP)
        {
            PlayerListManager.instance.HidePlayerList();

            GameDataManager.instance.GameMode = GameModeEnum.Challenge;
            ChallengeManager.instance.PlayType = ChallengePlayType.eStart;
            ChallengeManager.instance.OpPlayerId = mMessageInfo.mId;
            GameController.Static.ShowLoading(false);
            LevelManager.Instance.LoadLevel(Level.Challenge);
            // The scene name comes from whatever LevelManager reports as current after
            // LoadLevel(Level.Challenge) above.
            Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));

            //! UnRegiste All
            ObjMsgCenter.instance.UnRegisteAll();

            BoardLevBgm.Static.Play();
        }
        else if (mMessageInfo.mType == eType.Board)
        {
            // Board sets up a respond-type replay, with mToUid as the opponent. mId must parse as
            // an integer challenge id, otherwise int.Parse throws before the replay is requested.
            GameDataManager.instance.GameMode = GameModeEnum.Replay;
            ChallengeManager.instance.OpPlayerId = mMessageInfo.mToUid;
            ChallengeManager.instance.PlayType = ChallengePlayType.eRespond;
            ChallengeManager.instance.ChallengeId = int.Parse(mMessageInfo.mId);
            GameController.Static.ShowLoading(false);
            GameNetwork.RequesGetReplay(ChallengeManager.instance.ChallengeId);
        }
        else if (mMessageInfo.mType == eType.Character)
        {
            UIManager.instance.ShowCharUI();
        }
        else if (mMessageInfo.mType == eType.Skin)
        {
            UIManager.instance.ShowSkinUI();
        }
        else if (mMessageInfo.mType == eType.Equip)
        {
            UIManager.instance.ShowEquipUI();
        }
        else if (mMessageInfo.mType == eType.GiveUp)
        {
            UIManager.instance.BoardGiveUpConfirm();
        }
        else if (mMessageInfo.mType == eType.Login_Need_FB)
        {
            UIManager.instance.ShowMainUI();
        }
        else if (mMessageInfo.mType == eType.ChallengeRetry)
        {
            // ChallengeRetry clears the previous challenge data and all observers before it
            // reloads the challenge scene. Unlike PvP, it sets no opponent or play type here.
            ChallengeManager.instance.CleanData();
            ObjMsgCenter.instance.UnRegisteAll();
            GameDataManager.instance.GameMode = GameModeEnum.Challenge;
            LevelManager.Instance.LoadLevel(Level.Challenge);
            Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
            
        }
        else if (mMessageInfo.mType == eType.Login_FB_Replace_Local_Warning)
        {
            // Login_FB_Replace_Local_Warning accepts the replacement. It stores the Facebook id
            // and the current UID in the cache, requests player data and clears the replace flag.
            UIManager.instance.ShowConnectingUI();
            CacheData.Instance.UpdateFBID(FacebookUnityPlugin.GetFace());
            CacheData.Instance.UpdateUID(AccountService.Instance.UId);
            Debug.LogError("UID " + AccountService.Instance.UId);
            GameNetwork.RequestGetPlayerData();
            UI_Controller.Static.IsFBReplace = false;
        }
        else if (mMessageInfo.mType == eType.Repeat_Account)
        { 
            // Repeat_Account restarts the network manager. Outside the challenge level it also
            // forces the account idle and binds Facebook, and the result arrives in
            // AccountSignInCallback.
            NetworkManager.instance.Start();
            if (LevelManager.Instance.GetCurLevel() != Level.Challenge)
            {
                UIManager.instance.ShowConnectingUI();
                AccountService.Instance.ForceToIdle("999");
                AccountService.Instance.BindFB(AccountSignInCallback);
                
            }
        }
        

    }

    /// <summary>
    /// Handles the bind result, and returnCode must be a numeric string. Codes below -1000 replace
    /// the box with an OK box of type Internet_Leaderboard, whose OK branch restarts networking and
    /// shows the main UI. Any other code, for example -1000 or 0, hides the box, fetches player
    /// data and shows the main UI.
    /// </summary>
    private void AccountSignInCallback(string returnCode)
    {
        Debug.LogError("-----AccountSignInCallback!!!!---returnCode---------" + returnCode);
        UIManager.instance.HideConnectingUI();

        if (int.Parse(returnCode) < -1000)
        {
            MessageboxManager.instance.HideMessagebox();

            MessageboxInfo msg = new MessageboxInfo();
            msg.mInfo = TextManager.GetInstance().GetText(36);
            msg.mStyle = eStyle.OK;
            msg.mType = eType.Internet_Leaderboard;
            MessageboxManager.instance.ShowMessagebox(msg);
     
            return;
        }

        MessageboxManager.instance.HideMessagebox();
        GameNetwork.RequestGetPlayerData();
        UIManager.instance.ShowMainUI();
    }

    /// <summary>
    /// Plays the failure sound, runs the type's branch and then hides the box in every case,
    /// PurchaseOnGame included.
    /// </summary>
    private void OnClickNo()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        if (mMessageInfo.mType == eType.PvP)
        {
            PlayerListManager.instance.ShowPlayerList();
        }
        else if (mMessageInfo.mType == eType.Board)
        {
            BoardInfoManager.instance.ShowBoardInfo();
        }
        else if (mMessageInfo.mType == eType.Character)
        {
            UIManager.instance.ShowCharUI();
        }
        else if (mMessageInfo.mType == eType.Skin)
        {
            UIManager.instance.ShowSkinUI();
        }
        else if (mMessageInfo.mType == eType.Equip)
        {
            UIManager.instance.ShowEquipUI();
        }
        else if (mMessageInfo.mType == eType.GiveUp)
        {
            UIManager.instance.ShowBoardPlayingUI();
        }
        else if (mMessageInfo.mType == eType.ChallengeRetry)
        {
			Debug.LogError("----OnClickNo--------retryhandler!-------");
            ChallengeLevController.Static.GiveUpChanllengeRetry();
            
        }
        else if (mMessageInfo.mType == eType.Login_FB_Replace_Local_Warning)
        {
            CacheData.Instance.UpdateUID(AccountService.Instance.UId);
            CacheData.Instance.SyncPlayerData(true);
            UIManager.instance.ShowMainUI();
            UI_Controller.Static.IsFBReplace = false;
        }
        else if (mMessageInfo.mType == eType.Login_FB_Switch || 
                 mMessageInfo.mType == eType.Login_Local_To_FB)
        {
            UIManager.instance.ShowMainUI();
        }
        else if (mMessageInfo.mType == eType.Login_Need_FB)
        {
            // Login_Need_FB returns to the screen chosen by UI_Controller's current hub type: the
            // leaderboard for leaderboard, otherwise the player list.
            if (UI_Controller.Static.Type == GameHubData.ObjectType.leaderboard)
            {
                RankManager.instance.ShowLeaderboard();
            }
            else
            { 
                PlayerListManager.instance.RecoverPosPlayerList();
            }
        }
        else if (mMessageInfo.mType == eType.Repeat_Account)
        { 
            //!Remove account
            AccountService.Instance.UId = string.Empty;
            AccountService.Instance.Name = string.Empty;
            // Together with the cleared UID and name, deleting all PlayerPrefs and reinitialising
            // the cached player data removes the local account. Networking then restarts and
            // Facebook logs out.
            PlayerPrefs.DeleteAll();
            CacheData.Instance.InitPlayerData();
            NetworkManager.instance.Start();

            FacebookUnityPlugin.Logout();
            UIManager.instance.ShowMainUI();

        }
        else if (mMessageInfo.mType == eType.Purchase)
        {

            UIManager.instance.HideMainUI();
            UIManager.instance.ShowDemoUI();
        }
        else if (mMessageInfo.mType == eType.PurchaseOnGame)
        {
            // PurchaseOnGame shows loading and resets game data here. It is the only type whose
            // box OnClickYes leaves open.
            GameController.Static.OnLoading();
            GameDataManager.instance.Reset();
        }

        MessageboxManager.instance.HideMessagebox();
    }

    /// <summary>
    /// Plays the success sound, runs the type's branch and then hides the box in every case. Board
    /// and Expried share the board-info branch, and the three internet and Facebook error types
    /// share the network-restart branch.
    /// </summary>
    private void OnClickOK()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        if (mMessageInfo.mType == eType.PvP)
        {
            PlayerListManager.instance.ShowPlayerList();

        }
        else if (mMessageInfo.mType == eType.Board || mMessageInfo.mType == eType.Expried)
        {
            BoardInfoManager.instance.ShowBoardInfo();
        }
        else if (mMessageInfo.mType == eType.Character)
        {
            UIManager.instance.ShowCharUI();
        }
        else if (mMessageInfo.mType == eType.Skin)
        {
            UIManager.instance.ShowSkinUI();
        }
        else if (mMessageInfo.mType == eType.Equip)
        {
            UIManager.instance.ShowEquipUI();
        }
        else if (mMessageInfo.mType == eType.Internet_Board)
        {
            Debug.LogError("Error");
            NetworkManager.instance.Start();
            UIManager.instance.ShowModeUI();
        }
        else if (mMessageInfo.mType == eType.Internet_Leaderboard ||
            mMessageInfo.mType == eType.Internet_FB ||
           mMessageInfo.mType == eType.AIO_6DOF_FB)
        {
            NetworkManager.instance.Start();
            UIManager.instance.HideLoginUI();
            UIManager.instance.ShowMainUI();
        }
        else if (mMessageInfo.mType == eType.Login_Success || 
                 mMessageInfo.mType == eType.Login_Need_Account)
        {
            UIManager.instance.ShowMainUI();
        }
        else if (mMessageInfo.mType == eType.TutorialComplete)
        {
            // TutorialComplete boxes come from the tutorial-complete message, which wires only
            // this handler.
            GameController.Static.AchievementComplete();
        }
        MessageboxManager.instance.HideMessagebox();
    }

    #endregion

    /// <summary>
    /// Registers this handler with the shared message center so InfoUpdate receives its messages.
    /// </summary>
    private void InitDatamodel()
    {

        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    /// <summary>
    /// Unregisters only if InitDatamodel got as far as storing the center.
    /// </summary>
    void OnDestroy()
    {
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }
}
