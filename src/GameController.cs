/*
 * Runs the main game scene, which serves either as the main menu or as a run on the selected map,
 * depending on GameDataManager.ShowType at Awake. A run goes through Init (find scene objects by
 * name, pick mode items, spawn player and shadow), then GameStart's Ready countdown, then Playing,
 * which ticks a one-second game clock. When the player reaches the end zone, PlayerEnterEndZoon
 * picks the tutorial or achievement ending, and both can lead on to Complete and then Finish
 * within the same call. Several states change state again from inside StateEnter, which works
 * because OnStateChange stores the new state first. OnLoading goes back to the menu by reloading
 * the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public GameObject mLoadingUI;
    public GameObject mMap;
    public GameObject mMainUI;
    public GameObject mMainGame;
    /// <summary>
    /// Filled by GameObject.Find in Init; Start and the end states null-check it before use.
    /// </summary>
    [HideInInspector]
    public GameObject mObjLevTutEndUI;
    [HideInInspector]
    public GameObject mObjConnentUI;
    public GameObject mObjSnowEffect_UI;
    public GameObject mObjSnowEffect_Static;
    public GameObject mObjSnowEffect;
    /// <summary>
    /// These four private objects are assigned only by GameObject.Find in Init, so they stay null
    /// when the scene opens in UIMain.
    /// </summary>
    GameObject mObjLevAchiEndUI;
    GameObject mObjLevEndUI;
    GameObject mObjGvr;
    GameObject mObjLevEndControllerPar;

    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other components can reach the
    /// active controller.
    /// </summary>
    public static GameController Static;

    private AchievementManager mAchievementManager;
    private GameModeEnum mGamemode;
    /// <summary>
    /// Assigned on entering Init. GameStart, Playing and the end states call it, so they must not
    /// run before Init.
    /// </summary>
    private GameDataManager mDataManager;
    /// <summary>
    /// Shared by Ready and Playing. Ready counts 4 seconds down with it, then entering Playing sets
    /// it to 1 and reuses it as the game-clock tick.
    /// </summary>
    private float mTimer = 4f;

    private GameState mCurrentState;
    private GameObject mObjSwanPos;
    private GameObject mSpeedModeItems;
    private GameObject mScoreModeItems;
    /// <summary>
    /// UI root found lazily by type; the tutorial and achievement endings hide it.
    /// </summary>
    private UI_ROOT mMain_Root;

    public GvrLaserPointer mGvrLaserPointer;

    /// <summary>
    /// ShowType decides the scene's role on each load: Game starts a run through Init, and any
    /// other value shows the menu through UIMain. Both laser pointers get full menu reach: the one
    /// on this object and the one found under the main UI by path.
    /// </summary>
    void Awake()
    {
        Static = this;

        if (GameDataManager.instance.ShowType == ShowEnum.Game)
        {
            state = GameState.Init;
        }
        else
        {
            state = GameState.UIMain;
        }
        mGvrLaserPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
        mGvrLaserPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
        // This path must exist under mMainUI, or the GetComponent call fails.
        GvrLaserPointer mainUIPointer = mMainUI.gameObject.transform.Find("VR/PlayerCam/GvrControllerPointer/Laser").GetComponent<GvrLaserPointer>();
        mainUIPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
        mainUIPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
    }

    /// <summary>
    /// Runs after Awake, so end and connecting UIs found during Init are hidden before play starts.
    /// Each is null-checked because the UIMain path never looks them up.
    /// </summary>
    void Start()
    {
        if (mObjLevAchiEndUI)
        {
            mObjLevAchiEndUI.gameObject.SetActive(false);
        }
        if (mObjLevTutEndUI)
        {
            mObjLevTutEndUI.gameObject.SetActive(false);
        }
        if (null != mObjLevEndUI)
        {
            mObjLevEndUI.gameObject.SetActive(false);
        }
        if (null != mObjConnentUI)
        {
            mObjConnentUI.gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        StateUpdate();
    }

    /// <summary>
    /// Notes the start with the data manager and begins the Ready countdown; it relies on
    /// mDataManager being set by Init.
    /// </summary>
    public void GameStart()
    {
        mDataManager.NoteGameStart();
        state = GameState.Ready;
    }
    /// <summary>
    /// Chooses the ending. Unpaid players always go to AchievementComplete. Paid players on map 1
    /// with tutorials enabled and an unfinished tutorial get TutorialComplete, and every other paid
    /// case gets AchievementComplete. For example, a paid player on MapID 2 always gets
    /// AchievementComplete, whatever the tutorial state.
    /// </summary>
    public void PlayerEnterEndZoon()
    {
        if (null != CoinDebug.Static)
        {
            CoinDebug.Static._WriteToJson();
        }

        if (!CacheData.Instance.PlayerInfo.mPay)
        {
            state = GameState.AchievementComplete;
        }
        else if (mDataManager.MapID == 1 &&
            GameSetting.instance.enableTutorial &&
            CacheData.Instance.PlayerInfo!=null &&
            !CacheData.Instance.PlayerInfo.mTutorialComplete)
        {
            state = GameState.TutorialComplete;
        }
        else
        {
            state = GameState.AchievementComplete;
        }
    }

    /// <summary>
    /// AchievementComplete and GameComplete are direct entries to end states; calling either while
    /// already in that state does nothing.
    /// </summary>
    public void AchievementComplete()
    {
        state = GameState.AchievementComplete;
    }

    public void GameComplete()
    {
        state = GameState.Complete;
    }

    #region State

    public GameState state
    {
        get { return mCurrentState; }
        set { OnStateChange(value); }
    }

    /// <summary>
    /// mCurrentState is written before StateEnter runs, so a state can set another state inside its
    /// own entry, as in AchievementComplete to Complete to Finish. Each nested change compares
    /// against the already-updated value.
    /// </summary>
    private void OnStateChange(GameState _state)
    {
        if (_state != mCurrentState)
        {
            mCurrentState = _state;
            StateEnter(mCurrentState);
        }
    }

    /// <summary>
    /// In Ready, the 4-second countdown moves to Playing once it drops below zero. In Playing, each
    /// time mTimer drops below zero it is refilled to 1 and GameTimerUpdate fires, about once per
    /// second, while TimeUpdate runs every step. With steps of 0.02, GameTimerUpdate fires on
    /// roughly every 50th step.
    /// </summary>
    private void StateUpdate()
    {
        switch (state)
        {
            case GameState.Init:
                break;
            case GameState.Ready:
                mTimer -= InuTime.deltaTime.floatValue;
                if (mTimer < 0)
                {
                    state = GameState.Playing;
                }
                break;
            case GameState.Playing:
                mTimer -= InuTime.deltaTime.floatValue;
                if (mTimer < 0)
                {
                    mTimer = 1;
                    mDataManager.GameTimerUpdate();
                }
                mDataManager.TimeUpdate();
                break;
        }
    }

    private void StateEnter(GameState _state)
    {
        switch (_state)
        {
            // Places the menu backdrop at a fixed position for MapID 1 to 4, and turns map 3 by
            // -55 degrees about Y. Any other MapID leaves the map where it is. Only the main UI
            // stays active.
            case GameState.UIMain:
                {
                    if (GameDataManager.instance.MapID == 1)
                    {
                        mMap.transform.position = new Vector3(177.1f, 497.8f, -3466.1f);
                    }
                    if (GameDataManager.instance.MapID == 2)
                    {
                        mMap.transform.position = new Vector3(100.8f, -157f, -1488.8f);
                    }
                    if (GameDataManager.instance.MapID == 3)
                    {
                        mMap.transform.eulerAngles = new Vector3(0.0f, -55f, 0.0f);
                        mMap.transform.position = new Vector3(2068.5f, 574.0f, -2670.3f);
                    }
                    if (GameDataManager.instance.MapID == 4)
                    {
                        mMap.transform.position = new Vector3(204.0f, 460.0f, -2985.0f);
                    }

                    mLoadingUI.SetActive(false);
                    mMainGame.SetActive(false);
                    mMainUI.SetActive(true);
                }
                break;
            case GameState.Init:
                {
                    if (mObjSnowEffect_Static)
                    {
                        mObjSnowEffect_Static.SetActive(true);
                    }
                    if (mObjSnowEffect)
                    {
                        mObjSnowEffect.SetActive(false);
                    }

                    // The rotation reset undoes the menu's turn for map 3. The local offset is
                    // applied only when PlayerInfo exists: -615 on X for map 3, zero for other
                    // maps.
                    mMap.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                    if (CacheData.Instance.PlayerInfo != null)
                    {
                        if (GameDataManager.instance.MapID == 3)
                        {
                            mMap.transform.localPosition = new Vector3(-615.0f, 0.0f, 0.0f);
                        }
                        else
                        {
                            mMap.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                        }
                    }

                    mLoadingUI.SetActive(false);
                    mMainUI.SetActive(false);
                    mMainGame.SetActive(true);
                    mDataManager = GameDataManager.instance;
                    // Tutorial progress is reset only for map 1 with tutorials enabled, the same
                    // condition the end-zone check uses.
                    if (mDataManager.MapID == 1 && GameSetting.instance.enableTutorial)
                    {
                        TutorialManager.instance.Reset();
                    }
                    mAchievementManager = AchievementManager.instance;
                    TextManager.GetInstance().LoadLanguage(TextManager.LANGUAGE.EN);

                    // Later states depend on these scene objects being found by name, so renaming
                    // them in the scene breaks the end sequences.
                    mSpeedModeItems = GameObject.Find("GameSpeedmode");
                    mScoreModeItems = GameObject.Find("GameScoremode");
                    mObjLevEndControllerPar = GameObject.Find("Levend");
                    mObjLevEndUI = GameObject.Find("UI_GameResult");
                    mObjLevAchiEndUI = GameObject.Find("UI_Dialogbox");
                    mObjLevTutEndUI = GameObject.Find("UI_Dialogbox_Main_Game");
                    mObjConnentUI = GameObject.Find("UI_Connecting");
                    mObjGvr = GameObject.Find("PlayerCamera/Pivot");
                    if (mMain_Root == null)
                    {
                        mMain_Root = GameObject.FindObjectOfType<UI_ROOT>();
                    }

                    // Both mode groups are turned off first; InitGameMode then turns one on and
                    // destroys the other.
                    if (mSpeedModeItems)
                    {
                        mSpeedModeItems.SetActive(false);
                    }
                    if (mScoreModeItems)
                    {
                        mScoreModeItems.SetActive(false);
                    }
                    InitGameMode();
                    mObjSwanPos = GameObject.Find("SpawnPos");

                    // The spawn uses the local player's selection and copies the spawn marker's
                    // rotation as well as its position.
                    int curPlayerId = (int)GameDataManager.instance.CurrentPlayerId;
                    int curSkinId = GameDataManager.instance.CurrentPlayerSkinId;

                    string playerName = ClientTableDataManager.Instance.GetPlayerObjName(curPlayerId, curSkinId);
                    GameObject playerInstance = ResourceManager.Instance.GetPlayerInstanceByName(playerName);
                    playerInstance.transform.localPosition = Vector3.zero;
                    playerInstance.transform.position = mObjSwanPos.transform.position;
                    playerInstance.transform.rotation = mObjSwanPos.transform.rotation;
                    playerInstance.tag = GameObjTag.TAG_PLAYER;
                    Texture SkinTexture = ResourceManager.Instance.GetSkinTextureById(curPlayerId, curSkinId);
                    // A skin is applied only for these four ids, each through its own mesh path in
                    // the prefab; any other id keeps the prefab's texture.
                    if (curPlayerId == (int)PlayerEnum.Bruno)
                    {
                        playerInstance.transform.Find("body/f_Bruno_new01/Bruno").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }
                    else if (curPlayerId == (int)PlayerEnum.Cute_Girl)
                    {
                        playerInstance.transform.Find("body/f_Cute_girl_01/Cute_girl").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }
                    else if (curPlayerId == (int)PlayerEnum.Robot)
                    {
                        playerInstance.transform.Find("body/f_Robot_jiaose/Robot").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }
                    else if (curPlayerId == (int)PlayerEnum.Panda)
                    {
                        playerInstance.transform.Find("body/f_Panda_01/Panda").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }

                    GameObject shadow = ResourceManager.Instance.GetUIInstanceByName("Shadow");
                    shadow.transform.localPosition = Vector3.zero;
                    // The shadow sits 0.2 units below the spawn point; the earlier localPosition
                    // is overridden by this world position.
                    shadow.transform.position = new Vector3(mObjSwanPos.transform.position.x, mObjSwanPos.transform.position.y -0.2f, mObjSwanPos.transform.position.z);
                    shadow.tag = GameObjTag.TAG_SHADOW;
                    CharacterController shadowController = shadow.GetComponent<CharacterController>();
                    if (shadowController != null)
                    {
                        PlayerController.Static.InitShadow(shadowController);
                    }
                    HideLoading();
                }
                break;
            // The pointer reach drops to zero and the InputController is added on entering Ready,
            // so input is live during the countdown. Ready is entered at most once per scene load.
            case GameState.Ready:
                mGvrLaserPointer.maxPointerDistance = 0;
                mGvrLaserPointer.defaultReticleDistance = 0;
                gameObject.AddComponent<InputController>();
                break;
            case GameState.Playing:
                {
                    if (mObjSnowEffect_Static)
                    {
                        mObjSnowEffect_Static.SetActive(false);
                    }
                    if (mObjSnowEffect)
                    {
                        mObjSnowEffect.SetActive(true);
                    }
                    // Refills the shared timer so the first game-clock tick comes one second into
                    // play, rather than inheriting what is left of the countdown.
                    mTimer = 1;
                    PlayerController.Static.GameStart();
                }
                break;
            case GameState.TutorialComplete:
                {
                    if (mObjSnowEffect_Static)
                    {
                        mObjSnowEffect_Static.SetActive(true);
                    }
                    if (mObjSnowEffect)
                    {
                        mObjSnowEffect.SetActive(false);
                    }
                    // The tutorial ending restores full pointer reach for the end dialogs and
                    // hides the in-game UI root.
                    mGvrLaserPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
                    mGvrLaserPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
                    if (mMain_Root == null)
                    {
                        mMain_Root = GameObject.FindObjectOfType<UI_ROOT>();
                    }
                    mMain_Root.gameObject.SetActive(false);

                    PlayerController.Static.EnterEndZoon();
                    mObjLevEndUI.gameObject.SetActive(false);
                    if (mObjLevTutEndUI)
                    {
                        mObjLevTutEndUI.gameObject.SetActive(true);
                    }

                    // Moves the camera pivot under the level-end parent, 1.5 units up with no
                    // rotation; AchievementComplete does the same.
                    mObjGvr.transform.SetParent(mObjLevEndControllerPar.transform);
                    mObjGvr.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                    mObjGvr.transform.localRotation = Quaternion.Euler(0, 0, 0);

                    // Marking the tutorial complete in the cache and clearing enableTutorial stop
                    // PlayerEnterEndZoon from choosing this ending again.
                    CacheData.Instance.TutorialComplete();
                    GameSetting.instance.enableTutorial = false;

                    MessageboxInfo mMsgb = new MessageboxInfo();
                    // The message text depends on whether every tutorial step was completed.
                    if (TutorialManager.instance.IsAllTutorialComplete())
                    {
                        mMsgb.mInfo = TextManager.GetInstance().GetText(40);
                    }
                    else
                    {
                        mMsgb.mInfo = TextManager.GetInstance().GetText(41);
                    }
                    mMsgb.mStyle = eStyle.OK;
                    mMsgb.mType = eType.TutorialComplete;
                    MessageboxManager.instance.ShowTutorialCompleteMessagebox(mMsgb);
                }
                break;
            case GameState.AchievementComplete:
                {
                    if (mObjSnowEffect_Static)
                    {
                        mObjSnowEffect_Static.SetActive(true);
                    }
                    if (mObjSnowEffect)
                    {
                        mObjSnowEffect.SetActive(false);
                    }
                    mGvrLaserPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
                    mGvrLaserPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
                    if (mMain_Root == null)
                    {
                        mMain_Root = GameObject.FindObjectOfType<UI_ROOT>();
                    }
                    mMain_Root.gameObject.SetActive(false);
                    // Achievement progress is updated before the check below reads the first-time
                    // completions for this map.
                    mDataManager.AchievementUpdate();

                    PlayerController.Static.EnterEndZoon();

                    if (mObjLevTutEndUI)
                    {
                        mObjLevTutEndUI.gameObject.SetActive(false);
                    }
                    mObjLevEndUI.gameObject.SetActive(false);
                    mObjGvr.transform.SetParent(mObjLevEndControllerPar.transform);
                    mObjGvr.transform.localPosition = new Vector3(0f, 1.5f, 0f);
                    mObjGvr.transform.localRotation = Quaternion.Euler(0, 0, 0);

                    // A paid player with at least one first-time achievement on this map sees the
                    // achievement dialog and stays in this state. Otherwise the state moves
                    // straight on to Complete. The list is fetched twice, once for the null check
                    // and once for the count.
                    if (CacheData.Instance.PlayerInfo.mPay)
                    {
                        if (AchievementManager.instance.GetAchievementListCompleteFirst(GameDataManager.instance.MapID) != null && AchievementManager.instance.GetAchievementListCompleteFirst(GameDataManager.instance.MapID).Count > 0)
                        {
                            if (mObjLevAchiEndUI)
                            {
                                mObjLevAchiEndUI.gameObject.SetActive(true);
                            }
                            mDataManager.AchievementGameEnd();
                        }
                        else
                        {
                            state = GameState.Complete;
                        }
                    }
                    else
                    {
                        state = GameState.Complete;
                    }
                }
                break;
            // Shows the result screen, hides the achievement dialog and notes the game end, then
            // moves to Finish in the same call. Finish has no entry work, so it is the resting
            // state.
            case GameState.Complete:
                {
                    if (mObjSnowEffect_Static)
                    {
                        mObjSnowEffect_Static.SetActive(true);
                    }
                    if (mObjSnowEffect)
                    {
                        mObjSnowEffect.SetActive(false);
                    }
                    mGvrLaserPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
                    mGvrLaserPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
                    Debug.LogError("Complete");
                    if (mObjLevEndUI)
                    {
                        mObjLevEndUI.gameObject.SetActive(true);
                    }
                    if (mObjLevAchiEndUI)
                    {
                        mObjLevAchiEndUI.gameObject.SetActive(false);
                    }
                    mDataManager.NoteGameEnd();
                    state = GameState.Finish;
                }
                break;
            case GameState.Finish:
                {

                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Speed mode keeps the speed items and destroys the score items; every other mode does the
    /// reverse. Destroy removes a group for the rest of the scene, so changing mode takes a scene
    /// reload.
    /// </summary>
    void InitGameMode()
    {
        GameModeEnum mMode = GameDataManager.instance.GameMode;
        if (mMode == GameModeEnum.Speed)
        {
            if (mSpeedModeItems)
            {
                mSpeedModeItems.SetActive(true);
            }
            if (mScoreModeItems)
            {
                Destroy(mScoreModeItems);
            }
        }
        else
        {
            if (mSpeedModeItems)
            {
                Destroy(mSpeedModeItems);
            }
            if (mScoreModeItems)
            {
                mScoreModeItems.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Goes back to the menu by reloading the active scene with ShowType set to MainUI, so the next
    /// Awake enters UIMain instead of Init.
    /// </summary>
    public void OnLoading()
    {
        Debug.LogError("--OnLoading!!!---");
        ShowLoading();
        mDataManager.ShowType = ShowEnum.MainUI;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Passes scene visibility to GameDataManager; ShowLoading hides the scene and HideLoading
    /// shows it.
    /// </summary>
    public void ShowScene(bool isShow)
    {
        GameDataManager.instance.NoteShowOrHideScene(isShow);
    }

    /// <summary>
    /// Turns off all three snow effects, shows the loading panel, hides the scene and tints the
    /// shared skybox black.
    /// </summary>
    public void ShowLoading(bool isGame = false)
    {
        if (mObjSnowEffect_UI)
        {
            mObjSnowEffect_UI.SetActive(false);
        }
        if (mObjSnowEffect_Static)
        {
            mObjSnowEffect_Static.SetActive(false);
        }
        if (mObjSnowEffect)
        {
            mObjSnowEffect.SetActive(false);
        }
        if (mLoadingUI)
        {
            mLoadingUI.SetActive(true);
        }
        ShowScene(false);
        RenderSettings.skybox.SetColor("_Tint", Color.black);
        mLoadingUI.GetComponent<UI_Loading>().ShowLoading(true);
    }

    /// <summary>
    /// Reverses ShowLoading for the panel, scene visibility and skybox tint; the snow effects are
    /// left to StateEnter.
    /// </summary>
    private void HideLoading()
    {
        if (mLoadingUI)
        {
            mLoadingUI.SetActive(false);
        }
        ShowScene(true);
        RenderSettings.skybox.SetColor("_Tint", Color.gray);
    }
}
