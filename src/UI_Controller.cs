using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Root of the menu. The hub buttons open the screens, and the UIManager and RankManager show/hide
/// messages show or hide them. Screens below it reach it with GetComponentInParent or through Static.
/// </summary>
public class UI_Controller : MonoBehaviour, IObserver
{
    public static UI_Controller Static;

    /// <summary>
    /// Screens, each a scene object that is shown by activating it.
    /// </summary>
    public GameObject mMainHub;
    public GameObject mMainSkin;
    public GameObject mCharacterUI;
    public GameObject mEquipUI;
    public GameObject mModeUI;
    public GameObject mSettingUI;
    public GameObject mLoginUI;
    public GameObject mLeaderboardUI;
    public GameObject mConnectingUI;
    public GameObject mLoadingUI;
    public GameObject mReturnUI;
    public GameObject mReturnBtn;
    public GameObject mDemoUI;
    public GameObject mFBTimerUI;

    /// <summary>
    /// Buttons of the hub.
    /// </summary>
    public Button mBtn_Character;
    public Button mBtn_Equip;
    public Button mBtn_Mode;
    public Button mBtn_Setting;
    public Button mBtn_Leaderboard;
    public Button mBtn_Login;

    private ObjMsgCenter msgCenter;

    private bool mInVRMode = true;
    private bool mCheckQuitVR = false;
    private bool mIsFBReplace = false;
    private GameHubData.ObjectType mType = GameHubData.ObjectType.Character;

    /// <summary>
    /// Children that a hide message switched off on a purchase screen, kept until its show message.
    /// </summary>
    private Dictionary<GameObject, List<GameObject>> mHiddenParts = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// False while the game is out of VR for a flat dialog, until the return-to-VR screen is left.
    /// </summary>
    public bool InVRMode
    {
        get { return mInVRMode; }
    }

    /// <summary>
    /// Set while the flat dialog is up. Setting it takes the game out of VR, runs the dialog's
    /// event there (the flat dialog is confirmed outside VR) and puts up the return-to-VR screen,
    /// which brings the game back when it is closed.
    /// </summary>
    public bool CheckQuitVR
    {
        get { return mCheckQuitVR; }
        set
        {
            mCheckQuitVR = value;
            if (mCheckQuitVR)
            {
                mInVRMode = false;
                mReturnUI.SetActive(true);
                MessageboxManager.instance.EventNonVRMessagebox();
            }
        }
    }

    /// <summary>
    /// True while a Facebook sign-in is about to replace the local player's data.
    /// </summary>
    public bool IsFBReplace
    {
        get { return mIsFBReplace; }
        set { mIsFBReplace = value; }
    }

    /// <summary>
    /// What the hub has open: the character list or the leaderboard. Back on the hub it reads
    /// Character again.
    /// </summary>
    public GameHubData.ObjectType Type
    {
        get { return mType; }
    }

    void Awake()
    {
        Static = this;
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    /// <summary>
    /// The menu opens on the hub, or on the mode hub when a challenge has just ended and the board
    /// is to be shown.
    /// </summary>
    void Start()
    {
        mBtn_Character.onClick.AddListener(OnClick_Character);
        mBtn_Equip.onClick.AddListener(OnClick_Equip);
        mBtn_Mode.onClick.AddListener(OnClick_Mode);
        mBtn_Setting.onClick.AddListener(OnClick_Setting);
        mBtn_Leaderboard.onClick.AddListener(OnClick_Leaderboard);
        mBtn_Login.onClick.AddListener(OnClick_Login);

        UI_Event ev = UI_Event.Get(mBtn_Character);
        ev.onEnter = OnMove;
        ev = UI_Event.Get(mBtn_Equip);
        ev.onEnter = OnMove;
        ev = UI_Event.Get(mBtn_Mode);
        ev.onEnter = OnMove;
        ev = UI_Event.Get(mBtn_Setting);
        ev.onEnter = OnMove;
        ev = UI_Event.Get(mBtn_Leaderboard);
        ev.onEnter = OnMove;
        ev = UI_Event.Get(mBtn_Login);
        ev.onEnter = OnMove;

        mMainSkin.SetActive(false);
        mCharacterUI.SetActive(false);
        mEquipUI.SetActive(false);
        mSettingUI.SetActive(false);
        mLoginUI.SetActive(false);
        mLeaderboardUI.SetActive(false);
        mConnectingUI.SetActive(false);
        mLoadingUI.SetActive(false);
        mReturnUI.SetActive(false);
        mDemoUI.SetActive(false);
        mFBTimerUI.SetActive(false);
        if (UIManager.instance.ShowBoard)
        {
            mMainHub.SetActive(false);
            mModeUI.SetActive(true);
        }
        else
        {
            mModeUI.SetActive(false);
            mMainHub.SetActive(true);
        }
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InfoUpdate(object data, string msgName)
    {
        if (msgName == UIManager.MEG_SHOW_MAIN_UI)
        {
            ShowHub();
        }
        else if (msgName == UIManager.MEG_HIDE_MAIN_UI)
        {
            mMainHub.SetActive(false);
        }
        else if (msgName == UIManager.MEG_SHOW_LOGIN)
        {
            mLoginUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_LOGIN)
        {
            mLoginUI.SetActive(false);
        }
        else if (msgName == UIManager.MEG_SHOW_SETTING)
        {
            mSettingUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_SETTING)
        {
            mSettingUI.SetActive(false);
        }
        else if (msgName == UIManager.MEG_SHOW_CHAR_LIST)
        {
            ShowPurchaseScreen(mCharacterUI);
        }
        else if (msgName == UIManager.MEG_HIDE_CHAR_LIST)
        {
            HidePurchaseScreen(mCharacterUI);
        }
        else if (msgName == UIManager.MEG_SHOW_SKIN_LIST)
        {
            ShowPurchaseScreen(mMainSkin);
        }
        else if (msgName == UIManager.MEG_HIDE_SKIN_LIST)
        {
            HidePurchaseScreen(mMainSkin);
        }
        else if (msgName == UIManager.MEG_SHOW_EQUIP_LIST)
        {
            ShowPurchaseScreen(mEquipUI);
        }
        else if (msgName == UIManager.MEG_HIDE_EQUIP_LIST)
        {
            HidePurchaseScreen(mEquipUI);
        }
        else if (msgName == UIManager.MEG_SHOW_MODE_LIST)
        {
            mModeUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_MODE_LIST)
        {
            mModeUI.SetActive(false);
        }
        else if (msgName == UIManager.MEG_SHOW_CONNCTING)
        {
            mConnectingUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_CONNCTING)
        {
            mConnectingUI.SetActive(false);
        }
        else if (msgName == UIManager.MEG_SHOW_LOADING)
        {
            mLoadingUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_LOADING)
        {
            mLoadingUI.SetActive(false);
        }
        else if (msgName == UIManager.MEG_HIDE_RETURN_UI)
        {
            // Leaving the return-to-VR screen puts the game back into VR.
            mReturnUI.SetActive(false);
            mInVRMode = true;
        }
        else if (msgName == UIManager.MEG_SHOW_RETURN_BTN)
        {
            mReturnBtn.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_RETURN_BTN)
        {
            mReturnBtn.SetActive(false);
        }
        else if (msgName == UIManager.MEG_SHOW_DEMO_UI)
        {
            mDemoUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_HIDE_DEMO_UI)
        {
            mDemoUI.SetActive(false);
        }
        else if (msgName == UIManager.MEG_FB_TIME)
        {
            mFBTimerUI.SetActive(true);
        }
        else if (msgName == UIManager.MEG_FB_TIME_HIDE)
        {
            mFBTimerUI.SetActive(false);
        }
        else if (msgName == RankManager.MEG_SHOW_LEADERBOARD)
        {
            mType = GameHubData.ObjectType.leaderboard;
            mMainHub.SetActive(false);
            mLeaderboardUI.SetActive(true);
        }
        else if (msgName == RankManager.MEG_HIDE_LEADERBOARD)
        {
            mLeaderboardUI.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the character list from the hub, and again when the skin screen goes back.
    /// </summary>
    public void OnCharacterClick()
    {
        mType = GameHubData.ObjectType.Character;
        mMainHub.SetActive(false);
        mCharacterUI.SetActive(true);
    }

    /// <summary>
    /// Home of the mode hub and of the leaderboard: back to the hub.
    /// </summary>
    public void HomeClick()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        ShowHub();
    }

    /// <summary>
    /// The screens opened from the hub are closed and the hub is shown.
    /// </summary>
    private void ShowHub()
    {
        mType = GameHubData.ObjectType.Character;
        mModeUI.SetActive(false);
        mLeaderboardUI.SetActive(false);
        mSettingUI.SetActive(false);
        mLoginUI.SetActive(false);
        mMainHub.SetActive(true);
    }

    /// <summary>
    /// The character, skin and equipment screens are hidden while their purchase dialog is up. Only
    /// their children are switched off, so the screen stays active: showing it again then does not
    /// run its OnEnable, which would reset the item the dialog is about to charge for.
    /// </summary>
    private void HidePurchaseScreen(GameObject screen)
    {
        if (!screen.activeSelf || mHiddenParts.ContainsKey(screen))
        {
            return;
        }
        List<GameObject> parts = new List<GameObject>();
        foreach (Transform child in screen.transform)
        {
            if (child.gameObject.activeSelf)
            {
                parts.Add(child.gameObject);
                child.gameObject.SetActive(false);
            }
        }
        mHiddenParts.Add(screen, parts);
    }

    /// <summary>
    /// Brings back the children a hide message switched off; a screen that was not hidden that way
    /// is opened.
    /// </summary>
    private void ShowPurchaseScreen(GameObject screen)
    {
        List<GameObject> parts;
        if (mHiddenParts.TryGetValue(screen, out parts))
        {
            mHiddenParts.Remove(screen);
            for (int i = 0; i < parts.Count; i++)
            {
                // A part may have been destroyed while hidden.
                if (parts[i])
                {
                    parts[i].SetActive(true);
                }
            }
        }
        else
        {
            screen.SetActive(true);
        }
    }

    private void OnClick_Character()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        OnCharacterClick();
    }

    private void OnClick_Equip()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        mMainHub.SetActive(false);
        mEquipUI.SetActive(true);
    }

    private void OnClick_Mode()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        mMainHub.SetActive(false);
        mModeUI.SetActive(true);
    }

    private void OnClick_Setting()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        mMainHub.SetActive(false);
        mSettingUI.SetActive(true);
    }

    private void OnClick_Leaderboard()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        RankManager.instance.ShowLeaderboard();
    }

    private void OnClick_Login()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        mMainHub.SetActive(false);
        mLoginUI.SetActive(true);
    }

    void OnDestroy()
    {
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }
}
