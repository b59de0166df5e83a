/*
 * Drives the mode-selection screen: a hub of time-attack, high-score and copycat buttons, the page
 * shown for the first two, and the copycat board. Opening shows the hub, unless UIManager asks for
 * the board, in which case the hub is hidden and the flag reset. Copycat needs a saved player name
 * or a Facebook login, then signs in or binds through AccountService and shows the board on
 * success. As an observer of ObjMsgCenter it also shows or hides the player list, board and hub on
 * named messages, and unregisters when destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_door_ui_handler : MonoBehaviour, IObserver
{
    /// <summary>
    /// mHub holds the mode buttons; mModeGo and mModeBottom make up the page for time attack and
    /// high score; mBoard is the copycat view.
    /// </summary>
    public GameObject mHub;
    public GameObject mModeGo;
    public GameObject mModeBottom;
    public GameObject mAchievement;
    public GameObject mBoard;
    public GameObject mPlayerList;
    public Button mBtn_TimeMode;
    public Button mBtn_HighScore;
    public Button mBtn_Copycat;
    public Button mBtn_Home;

    /// <summary>
    /// Reset by SetActiveMode on every call and checked by the time and score click handlers.
    /// </summary>
    private bool bTimeAttack = false;
    private bool bHighScore = false;
    private bool bCopyCat = false;

    private ObjMsgCenter msgCenter;

    private void OnEnable()
    {
        if (!UIManager.instance.ShowBoard)
        {
            SetActiveMode(GameHubData.GameMode.None);
        }
        else
        {
            mHub.SetActive(false);
            // The board has been shown; the next opening starts on the hub again.
            UIManager.instance.Reset();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Registering in Start means messages sent before the first frame of this screen are not
        // received.
        InitDatamodel();
        
        // All four buttons play the hover sound when the pointer enters them.
        UI_Event Event = UI_Event.Get(mBtn_TimeMode);
        Event.onEnter = OnMove;
        Event = UI_Event.Get(mBtn_HighScore);
        Event.onEnter = OnMove;
        Event = UI_Event.Get(mBtn_Copycat);
        Event.onEnter = OnMove;
        Event = UI_Event.Get(mBtn_Home);
        Event.onEnter = OnMove;
        
        mBtn_Home.onClick.AddListener(Onclick_Home);
        mBtn_TimeMode.onClick.AddListener(OnClick_TimeAttack);
        mBtn_HighScore.onClick.AddListener(OnClick_HighScore);
        mBtn_Copycat.onClick.AddListener(OnClick_CopyCat);

    }

    private void OnMove(UnityEngine.EventSystems.PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    private void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    /// <summary>
    /// Each message name is tested on its own. Reset moves the player list to y 40; recover moves
    /// it to y -2, but only while the list is visible. The show-board message goes through
    /// SetActiveMode, so player data is synced first.
    /// </summary>
    public void InfoUpdate(object data, string msgName)
    {
        if (msgName == PlayerListManager.MEG_SHOW_PLAYER_LIST)
        {
            mPlayerList.SetActive(true);
        }
        
        if (msgName == PlayerListManager.MEG_HIDE_PLAYER_LIST)
        {
            mPlayerList.SetActive(false);
        }
        
        if (msgName == PlayerListManager.MEG_RESET_PLAYER_LIST_POS)
        {
            mPlayerList.transform.localPosition = new Vector3(mPlayerList.transform.localPosition.x, 40, mPlayerList.transform.localPosition.z);
        }
        
        if (msgName == PlayerListManager.MEG_RECOVER_PLAYER_LIST_POS)
        {
            if (mPlayerList.activeSelf)
            {
                mPlayerList.transform.localPosition = new Vector3(mPlayerList.transform.localPosition.x, -2, mPlayerList.transform.localPosition.z);
            }
        }

        if (msgName == BoardInfoManager.MEG_HIDE_BOARD_LIST)
        {
            mBoard.SetActive(false);
        }

        if (msgName == BoardInfoManager.MEG_SHOW_BOARD_LIST)
        {
            SetActiveMode(GameHubData.GameMode.Copycat);
        }

        if (msgName == UIManager.MEG_SHOW_MODE_LIST)
        {
            mHub.SetActive(true);
        }

        if (msgName == UIManager.MEG_HIDE_MODE_LIST)
        {
            mHub.SetActive(false);
        }
    }


    /// <summary>
    /// None restores the hub with every sub-panel hidden; the three real modes go to ModeActive.
    /// </summary>
    public void SetActiveMode(GameHubData.GameMode mode)
    {
        bTimeAttack = true;
        bHighScore = true;
        bCopyCat = false;
        switch (mode)
        {
            case GameHubData.GameMode.None:
                mBoard.SetActive(false);
                mPlayerList.SetActive(false);
                mModeBottom.SetActive(false);
                mModeGo.SetActive(false);
                mHub.SetActive(true);
                UpdateModeUI();
                break;
            case GameHubData.GameMode.HighScore:
                ModeActive(mode);
                break;
            case GameHubData.GameMode.TimeAttack:
                ModeActive(mode);
                break;
            case GameHubData.GameMode.Copycat:
                ModeActive(mode);
                break;
        }
    }

    public void ModeActive(GameHubData.GameMode mode)
    {
        // Copycat syncs player data and shows the board; the other modes open the page, load
        // achievements for map 1 and show the achievement panel when there is data.
        if (mode == GameHubData.GameMode.Copycat)
        {
			CacheData.Instance.SyncPlayerData(true);
            mHub.SetActive(false);
            mBoard.SetActive(true);
        }
        else
        {
            mHub.SetActive(false);
            mModeGo.SetActive(true);
            mModeBottom.SetActive(true);
            AchievementManager.instance.InitAchievement(1);
            mModeGo.GetComponent<UI_Mode_ItemGroup>().InitPage(mode);            
            InitAchievement();      
        }
    }

	public void UpdateModeUI()
	{		
	}

	public void OnClick_TimeAttack()
	{
		if (bTimeAttack)
			SetActiveMode(GameHubData.GameMode.TimeAttack);
		// The game mode is written even when the flag blocks the page from opening.
		GameDataManager.instance.GameMode = GameModeEnum.Speed;
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}

	public void OnClick_HighScore()
	{
		if (bHighScore)
			SetActiveMode(GameHubData.GameMode.HighScore);
		GameDataManager.instance.GameMode = GameModeEnum.Score;
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    public void OnResultBoard()
    {
        mHub.SetActive(false);
        SetActiveMode(GameHubData.GameMode.Copycat);
    }

    public void OnClick_CopyCat()
    {
        // The hub is hidden before either branch, so an OK box stays over an empty screen until
        // something reopens the hub.
        mHub.SetActive(false);

        // With no saved name and no Facebook login, a Login_Need_Account box is shown; otherwise a
        // connecting view is shown and either BindFB or SignIn runs, both reporting to
        // AccountSignInCallback.
        if (string.IsNullOrEmpty(CacheData.Instance.GetPlayerName()) && !FacebookUnityPlugin.IsLogin())
        {
            MessageboxInfo info = new MessageboxInfo();
            info.mInfo = TextManager.GetInstance().GetText(59);
            info.mStyle = eStyle.OK;
            info.mType = eType.Login_Need_Account;
            MessageboxManager.instance.ShowMessagebox(info);
        }
        else
        {            
            if (FacebookUnityPlugin.IsLogin())
            {
                UIManager.instance.ShowConnectingUI();
                AccountService.Instance.ForceToIdle("999");
                AccountService.Instance.BindFB(AccountSignInCallback);      
            }
            else
            {
                UIManager.instance.ShowConnectingUI();
                AccountService.Instance.ForceToIdle("999");
                AccountService.Instance.SignIn(AccountSignInCallback);
            }
        }

        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    private void AccountSignInCallback( string returnCode )
    {
        Debug.LogError("-----AccountSignInCallback!!!!---returnCode---------" + returnCode);
        UIManager.instance.HideConnectingUI();

        // The return code is parsed as an integer: below -1000 shows an Internet_Board box,
        // anything else opens the board. Example: "-1001" shows the box, "0" opens the board.
        if (int.Parse(returnCode) < -1000)
        {
            MessageboxInfo info = new MessageboxInfo();
            info.mInfo = TextManager.GetInstance().GetText(36);
            info.mStyle = eStyle.OK;
            info.mType = eType.Internet_Board;
            MessageboxManager.instance.ShowMessagebox(info);
        }
        else
        {
            SetActiveMode(GameHubData.GameMode.Copycat);
        }
    }

    public void InitAchievement()
    {
		// Nothing is shown when the current map has no achievement data.
		if(AchievementManager.instance.GetCurrentMapAchievementData().Count <= 0)
		{
			return;
		}
		
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		mAchievement.SetActive(true);
		mAchievement.GetComponent<Screen_achievement_ui_handler>().Init(AchievementManager.instance.CurrentMap);
    }

    public void Onclick_Home()
    {
        // From the mode page Home goes back to the hub; from the hub it hands over to
        // UI_Controller; with neither visible it does nothing.
        if (mModeGo.activeSelf)
        {
            mModeGo.SetActive(false);
            mModeBottom.SetActive(false);
            mHub.SetActive(true);
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        }
		else if(mHub.activeSelf)
		{
			GetComponentInParent<UI_Controller>().HomeClick();
		}
        
    }

	void OnDestroy()
	{
		// Unregisters only if InitDatamodel ran.
		if(msgCenter != null)
		{
			msgCenter.UnRegiste(this);
		}
	}
}
