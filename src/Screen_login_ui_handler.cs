/*
 * Runs a login screen with two routes, local name entry through the Daydream keyboard or Facebook
 * login, and acts as the keyboard's delegate so typed text reaches mKeyboardText. Start wires
 * hover sounds and click handlers, and OnEnable in VR mode places the panel and tunes the laser
 * pointer. On the local route, OnClickLocalBtn opens the keyboard and name panel, OnKeyboardUpdate
 * mirrors the text, and OnClickLoginBtn stores the name and calls SignIn. On the Facebook route, a
 * non-VR dialog runs FBLogin, and the plugin then calls OnDidLogin, which calls BindFB. SignIn and
 * BindFB both take AccountSignInCallback, which parses the return code, shows a result message box
 * and deactivates the screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Screen_login_ui_handler : GvrKeyboardDelegateBase
{
    /// <summary>
    /// Its GvrLaserPointer is cached into mPoint by OnEnable, and only in VR mode.
    /// </summary>
    public GameObject mKeyboardLaser;

    public GameObject mKeyboard;
    public GameObject mMainLogin;
    public Button mBtn_Local;
    public Button mBtn_FB;
    public Button mBtn_Back;
    public Button mBtn_Login;

    public GameObject mUserNameUI;
    public Button mBtn_Back_Name;

    public Text mKeyboardText;
    public Text mKeyboardText_Name;

    /// <summary>
    /// Stays null outside VR mode or when mKeyboardLaser is unset, which is why every use tests it
    /// first.
    /// </summary>
    private GvrLaserPointer mPoint;

    private bool mIsLoginFacebook;
    private bool mIsRequestingFriendInFacebook;
    private bool mIsRequestingGameFriendInFacebook;
    private bool mIsRequestingGameFriendData;

    private const string DD_KEYBOARD_NOT_INSTALLED_MSG = "Please update the Daydream Keyboard app from the Play Store.";

    //
    // Events
    //

    public override event System.EventHandler KeyboardHidden;

    public override event System.EventHandler KeyboardShown;

    public override void OnKeyboardShow()
    {
        Debug.Log("Calling Keyboard Show Delegate!");
        if (KeyboardShown != null)
        {
            KeyboardShown(this, null);
        }
    }

    public override void OnKeyboardHide()
    {
        Debug.Log("Calling Keyboard Hide Delegate!");
        if (KeyboardHidden != null)
        {
            KeyboardHidden(this, null);
        }
    }

    public override void OnKeyboardUpdate(string text)
    {
        // mKeyboardText_Name works as a title that is visible only while the typed text is empty;
        // when it is missing, mKeyboardText is not updated at all.
        if (mKeyboardText_Name != null)
        {
            // Title
            if (string.IsNullOrEmpty(text))
            {
                mKeyboardText_Name.gameObject.SetActive(true);
            }
            else
            {
                mKeyboardText_Name.gameObject.SetActive(false);
            }

            // Only the first 14 characters are shown, and OnClickLoginBtn reads this Text back, so
            // a 20-character entry is submitted as its first 14 characters.
            if(text.Length >= 14)
            {
                mKeyboardText.text = text.Substring(0, 14);
            }
            else
            {
                mKeyboardText.text = text;
            }
               
        }
        else
            Debug.Log("Keyboard text is null....");
    }

    public override void OnKeyboardEnterPressed(string text)
    {
        Debug.Log("Calling Keyboard Enter Pressed Delegate: " + text);
    }

    //
    // IGvrProxyDelegate interface
    //
    public override void OnKeyboardError(GvrKeyboardError errCode)
    {
        Debug.Log("Calling Keyboard Error Delegate: ");
        // Only SDK_LOAD_FAILED changes the UI; the other codes are just logged.
        if (errCode == GvrKeyboardError.UNKNOWN)
        {
            Debug.Log("Unknown Error");
        }
        else if (errCode == GvrKeyboardError.SERVICE_NOT_CONNECTED)
        {
            Debug.Log("Service not connected");
        }
        else if (errCode == GvrKeyboardError.NO_LOCALES_FOUND)
        {
            Debug.Log("No locales found");
        }
        else if (errCode == GvrKeyboardError.SDK_LOAD_FAILED)
        {
            Debug.LogWarning(DD_KEYBOARD_NOT_INSTALLED_MSG);

            // Show text guiding user to install the Daydream Keyboard.
            if(mKeyboardText != null)
            {
                // The guidance is shown in the same Text that the name is normally typed into.
                mKeyboardText.text = DD_KEYBOARD_NOT_INSTALLED_MSG;
            }
        }
    }

    /// <summary>
    /// The four main buttons play a hover sound; mBtn_Back_Name gets only a click handler.
    /// </summary>
    private void Start()
    {
        UI_Event e = UI_Event.Get(mBtn_Local);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_FB);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_Back);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_Login);
        e.onEnter = OnMove;

        mBtn_Local.onClick.AddListener(OnClickLocalBtn);
        mBtn_FB.onClick.AddListener(OnClickFBBtn);
        mBtn_Back.onClick.AddListener(OnClickBackBtn);
        mBtn_Login.onClick.AddListener(OnClickLoginBtn);
        mBtn_Back_Name.onClick.AddListener(OnClickBackNameBtn);

        // Starting empty means OnClickLoginBtn does nothing until something is typed.
        mKeyboardText.text = string.Empty;
        
    }

    private void OnMove(UnityEngine.EventSystems.PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }
    
    private void OnEnable()
    {

        // Outside VR the method returns here, so the panel position, mPoint and the panel
        // visibility are left as they were.
        if (!UI_Controller.Static.InVRMode)
            return;

        transform.localPosition = new Vector3(transform.localPosition.x, 16.7f, transform.localPosition.z);

        if (mKeyboardLaser)
        {
            mPoint = mKeyboardLaser.GetComponent<GvrLaserPointer>();
        }

        if (mPoint)
        {
            // The pointer reach is 50 while the main panel is up; OnClickLocalBtn raises it to
            // LASER_MAX_DIS for the keyboard, and both the back-from-name and login buttons set it
            // back to 50.
            mPoint.maxPointerDistance = 50f;
            mPoint.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
        }


        mMainLogin.SetActive(true);
        mUserNameUI.SetActive(false);
    }


    void OnClickLocalBtn()
    {
        // The local route is ignored once a Facebook session exists; the Facebook button makes the
        // same check.
        if (FacebookUnityPlugin.IsLogin())
            return;

        if (mPoint)
        {
            mPoint.maxPointerDistance = Constants.LASER_MAX_DIS;
            mPoint.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
        }

        mKeyboard.SetActive(true);
        mMainLogin.SetActive(false);
        mUserNameUI.SetActive(true);
        
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }


    void OnClickFBBtn()
    {
        if (FacebookUnityPlugin.IsLogin())
            return;

        // The VR message box is hidden before the non-VR dialog (text 179) is shown; FBLogin runs
        // as that dialog's event.
        mMainLogin.SetActive(false);
        MessageboxManager.instance.HideMessagebox();

        MessageboxInfo messageboxinfo = new MessageboxInfo();
        messageboxinfo.mInfo = TextManager.GetInstance().GetText(179);
        messageboxinfo.mStyle = eStyle.OK;
        messageboxinfo.mType = eType.FB_2D_UI_Dialog;
        messageboxinfo.mEvent = FBLogin;
        MessageboxManager.instance.ShowNonVRMessagebox(messageboxinfo);
    }
    private void FBLogin()
    {
        // The connecting UI shown here stays up until AccountSignInCallback hides it.
        MessageboxManager.instance.HideNonVRMessagebox();
        UIManager.instance.ShowConnectingUI();

        FacebookUnityPlugin.Login(OnDidLogin);
    }

    void OnDidLogin()
    {
        Debug.Log("OnDidLogin");

        // The image is downloaded only when DownloadFace returns true; LoadImg only caches it and
        // applies it to no widget.
        if (FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()))
        {
            StartCoroutine(LoadImg());
        }


        // Both sign-in routes call ForceToIdle("999") before contacting the account service.
        AccountService.Instance.ForceToIdle("999");
        AccountService.Instance.BindFB(AccountSignInCallback);
        
    }

    /// <summary>
    /// Waits for the face URL request, then hands the texture to FBFaceManager's cache.
    /// </summary>
    IEnumerator LoadImg()
    {
        WWW www = new WWW(FacebookUnityPlugin.GetFace());
        yield return www;
        if (www.isDone)
        {
            FBFaceManager.instance.CacheTheImage(FacebookUnityPlugin.GetFace(), www.texture);
        }
    }

    void OnClickBackBtn()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        // The main UI is shown before the login UI is hidden.
        UIManager.instance.ShowMainUI();
        UIManager.instance.HideLoginUI();
    }

    /// <summary>
    /// Undoes OnClickLocalBtn: the pointer reach goes back to 50, the keyboard closes and the main
    /// panel returns.
    /// </summary>
    void OnClickBackNameBtn()
    {
        if (mPoint)
        {
            mPoint.maxPointerDistance = 50f;
            mPoint.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
        }

        mKeyboard.SetActive(false);
        mMainLogin.SetActive(true);
        mUserNameUI.SetActive(false);

    }

    void OnClickLoginBtn()
    {
        // An empty name does nothing, not even a sound.
        if (!string.IsNullOrEmpty(mKeyboardText.text))
        {
            //전송.
            mKeyboard.SetActive(false);

            AccountService.Instance.Name = mKeyboardText.text;

            Debug.LogError(AccountService.Instance.Name);

            AccountService.Instance.ForceToIdle("999");
            AccountService.Instance.SignIn(AccountSignInCallback);
            // The connecting UI stays up until AccountSignInCallback hides it.
            UIManager.instance.ShowConnectingUI();
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);

            if (mPoint)
            {
                mPoint.maxPointerDistance = 50f;
                mPoint.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
            }

            mKeyboard.SetActive(false);
            // The panel moves to y -10 while the request is pending; OnEnable moves it back to
            // 16.7 in VR mode.
            transform.localPosition = new Vector3(transform.localPosition.x, -10, transform.localPosition.z);
        }
    }

    void AccountSignInCallback(string returnCode)
    {
        Debug.LogError("----Bind-AccountSignInCallback!!!!---returnCode---------" + returnCode);
        UIManager.instance.HideConnectingUI();

        MessageboxInfo messageboxinfo = new MessageboxInfo();

        // int.Parse throws a FormatException if returnCode is not an integer.
        int code = int.Parse(returnCode);

        // Only codes below -1000 count as failure: -1001 shows text 36, while -1000, 0 and any
        // higher value take the success branch.
        if (code < -1000)
        {
            messageboxinfo.mInfo = TextManager.GetInstance().GetText(36);
            messageboxinfo.mStyle = eStyle.OK;
            messageboxinfo.mType = eType.Internet_Leaderboard;
            MessageboxManager.instance.ShowMessagebox(messageboxinfo);
            
            mKeyboard.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            // On the Facebook route the field may still be empty after Start cleared it, in which
            // case the cached player name is left unchanged.
            if (!string.IsNullOrEmpty(mKeyboardText.text))
            {
                CacheData.Instance.UpdatePlayerName(mKeyboardText.text);
            }

            if(mKeyboard)
                mKeyboard.SetActive(false);

            //로그인 성공 Menu 표시 ->WINDOW
            messageboxinfo.mInfo = TextManager.GetInstance().GetText(163);
            messageboxinfo.mStyle = eStyle.OK;
            messageboxinfo.mType = eType.Login_Success;
        
            MessageboxManager.instance.ShowMessagebox(messageboxinfo);

            gameObject.SetActive(false);
        }
    }
}
