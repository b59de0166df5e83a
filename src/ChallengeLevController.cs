/*
 * Runs the challenge scene as a small state machine for three modes: a live Challenge run, a
 * ChallengeRespond run and a Replay of a recorded challenge. Awake picks the mode and enters Init,
 * which spawns the player and shadow. Outside code calls GameStartPlay to start the Ready
 * countdown, which FixedUpdate drains before moving to Playing or Replaying. RespondPlayEnd,
 * ReplayEnd, RecordEnd or GiveUpHandler end the run. Every side effect of a state lives in
 * StateEnter, and it runs only when the state really changes. The replay system is ticked
 * separately from Update.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ChallengeLevController : MonoBehaviour
{
    public GameObject mObjSnowNormal;
    public GameObject mObjSnowFast;
    public GameObject mStratUI;
    public GameObject mUIRoot;
    public GameObject mLoadingUI;
    public GameObject mObjCharllengeEndUI;
    public GameObject mObjCharllengeRespondEndUI;
    public GameObject mCameraPivot;
    public GameObject mObjLevEndControllerPar;

    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other components can reach the
    /// active controller without holding a reference.
    /// </summary>
    public static ChallengeLevController Static;

    /// <summary>
    /// Countdown in seconds for the Ready state. StateUpdate drains it and nothing here refills it,
    /// so the 4-second delay happens once per scene instance.
    /// </summary>
    private float mTimer = 4f;
    /// <summary>
    /// Backing value for state; it changes only through OnStateChange.
    /// </summary>
    private ChallengeGameState mCurrentState;
    /// <summary>
    /// Mode read once in Awake. Later mode checks use this copy, except Init's choice of which
    /// character to spawn, which rereads GameDataManager.
    /// </summary>
    private GameModeEnum mCurrentMode;
    /// <summary>
    /// Spawn marker found by name on entering Init; the player and shadow are placed from its
    /// position.
    /// </summary>
    private GameObject mObjSwanPos;
    private GameObject playerInstance;
    private GameObject shadow;

    public GvrLaserPointer mGvrLaserPointer;

    /// <summary>
    /// Resets the replay system before anything records or plays back. Challenge and
    /// ChallengeRespond enter Init directly. Replay enters Init only after GetReplayData has parsed
    /// the log, so replay data is loaded before the player spawns. Any other mode leaves the state
    /// as it is.
    /// </summary>
    void Awake()
    {
        Static = this;
        ReplaySystem.instance.Reset();
        mCurrentMode = GameDataManager.instance.GameMode;
        Debug.LogError("---mCurrentMode--:" + mCurrentMode);
        if (mCurrentMode == GameModeEnum.Challenge ||
            mCurrentMode == GameModeEnum.ChallengeRespond)
        {
            state = ChallengeGameState.Init;
        }
        else if (mCurrentMode == GameModeEnum.Replay)
        {
            GetReplayData();
        }
        // Full pointer reach for menus. Ready and Playing drop both values to zero, and EndPlay
        // restores them.
        mGvrLaserPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
        mGvrLaserPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;
    }

    void Start()
    {
        mObjSnowNormal.SetActive(true);
        mObjSnowFast.SetActive(false);
        mObjCharllengeEndUI.SetActive(false);
        mObjCharllengeRespondEndUI.SetActive(false);
    }

    /// <summary>
    /// Recording and playback advance once per rendered frame, while the state machine advances in
    /// FixedUpdate. The replay system is ticked only while it is recording or replaying.
    /// </summary>
    void Update()
    {
        if (ReplaySystem.instance.InRecord || ReplaySystem.instance.InReplay)
        {
            ReplaySystem.instance.Update();
        }
    }

    void FixedUpdate()
    {
        StateUpdate();
    }

    /// <summary>
    /// Leaves Init from outside. The Ready countdown in StateUpdate then moves on to Playing or
    /// Replaying on its own.
    /// </summary>
    public void GameStartPlay()
    {
        state = ChallengeGameState.Ready;
    }

    /// <summary>
    /// Repeats the successful Challenge branch of EndPlay (result screen plus data upload) without
    /// changing state.
    /// </summary>
    public void GiveUpChanllengeRetry()
    {
        mObjCharllengeEndUI.gameObject.SetActive(true);
        mObjCharllengeEndUI.gameObject.GetComponent<Screen_challenge_result_ui_handler>().ShowChallengeResult();
        ChallengeManager.instance.SendChallengeData();
    }

    /// <summary>
    /// Abandons a responded challenge. It reports the result with true, clears RespondSame, resets
    /// the play type and sets the game mode to None, drops all message registrations and stops the
    /// board BGM before leaving. The scene loaded is whichever name GetCurLevel reports after
    /// LoadLevel(Level.Room) runs, so those two calls must stay in this order.
    /// </summary>
    public void GiveUpHandler()
    {
        Debug.LogError("------ChallengeLevController----GiveUpHandler---");
        ChallengeManager.instance.RespondSame = false;
        ChallengeManager.instance.SendRespondResult(true);
        ShowLoading();
        ChallengeManager.instance.PlayType = ChallengePlayType.eChallenge;
        GameDataManager.instance.GameMode = GameModeEnum.None;
        ObjMsgCenter.instance.UnRegisteAll();
        UIManager.instance.ShowBoard = true;
        BoardLevBgm.Static.Stop();
        LevelManager.Instance.LoadLevel(Level.Room);
        Application.LoadLevel(LevelManager.Instance.GetLevelName(LevelManager.Instance.GetCurLevel()));
    }

    /// <summary>
    /// RespondPlayEnd, ReplayEnd and RecordEnd are the three normal ways into EndPlay; ReplayEnd
    /// and RecordEnd stop playback or recording first. A second call while already in EndPlay does
    /// not repeat the end sequence, but the stop call still runs.
    /// </summary>
    public void RespondPlayEnd()
    {
        state = ChallengeGameState.EndPlay;
    }

    public void ReplayEnd()
    {
        ReplaySystem.instance.EndPlay();
        state = ChallengeGameState.EndPlay;
    }

    public void RecordEnd()
    {
        ReplaySystem.instance.StopRecord();
        state = ChallengeGameState.EndPlay;
    }

    #region State

    /// <summary>
    /// Assigning goes through OnStateChange, so writing the current value again is a no-op and
    /// StateEnter runs only on a real change.
    /// </summary>
    public ChallengeGameState state
    {
        get { return mCurrentState; }
        set { OnStateChange(value); }
    }

    /// <summary>
    /// mCurrentState is updated before StateEnter runs, so anything inside StateEnter that reads
    /// state already sees the new value.
    /// </summary>
    private void OnStateChange(ChallengeGameState _state)
    {
        if (_state != mCurrentState)
        {
            mCurrentState = _state;
            StateEnter(mCurrentState);
        }
    }

    /// <summary>
    /// Called every FixedUpdate; only Ready does any work. Example: with a fixed step delta of
    /// 0.02, the 4-second timer drops below zero after about 200 steps. Replay mode then goes to
    /// Replaying, and the other modes go to Playing.
    /// </summary>
    private void StateUpdate()
    {
        switch (state)
        {
            case ChallengeGameState.Init:
                break;
            case ChallengeGameState.Ready:
                mTimer -= InuTime.deltaTime.floatValue;
                if (mTimer < 0)
                {
                    if(mCurrentMode == GameModeEnum.Replay)
                    {
                        state = ChallengeGameState.Replaying;
                    }
                    else
                    {
                        state = ChallengeGameState.Playing;
                    }
                }
                break;
            case ChallengeGameState.Playing:
                break;
            case ChallengeGameState.Replaying:
                break;
        }
    }

    /// <summary>
    /// Holds every side effect of entering a state and runs once per real state change.
    /// </summary>
    private void StateEnter(ChallengeGameState _state)
    {
        switch (_state)
        {
            case ChallengeGameState.Init:
                {
                    mObjSnowNormal.SetActive(true);
                    mObjSnowFast.SetActive(false);

                    // The crash flag is cleared on each spawn, so a previous run cannot leave it
                    // set.
                    ChallengeManager.instance.LandCrash = false;
                    mObjSwanPos = GameObject.Find("SpawnPos");

                    string playerName = string.Empty;
                    Texture SkinTexture;
                    int playerId;
                    // A replay spawns the character and skin stored with the challenge; other
                    // modes use the local player's current selection.
                    if(GameDataManager.instance.GameMode == GameModeEnum.Replay)
                    {
                        playerId = (int)ChallengeManager.instance.ReplayPlayerId;
                        playerName = ClientTableDataManager.Instance.GetPlayerObjName((int)ChallengeManager.instance.ReplayPlayerId, ChallengeManager.instance.ReplayPlayerSkinId);
                        playerInstance = ResourceManager.Instance.GetPlayerInstanceByName(playerName);
                        SkinTexture = ResourceManager.Instance.GetSkinTextureById((int)ChallengeManager.instance.ReplayPlayerId, ChallengeManager.instance.ReplayPlayerSkinId);
                    }
                    else
                    {
                        playerId = (int)GameDataManager.instance.CurrentPlayerId;
                        playerName = ClientTableDataManager.Instance.GetPlayerObjName((int)GameDataManager.instance.CurrentPlayerId, GameDataManager.instance.CurrentPlayerSkinId);
                        playerInstance = ResourceManager.Instance.GetPlayerInstanceByName(playerName);
                        SkinTexture = ResourceManager.Instance.GetSkinTextureById((int)GameDataManager.instance.CurrentPlayerId, GameDataManager.instance.CurrentPlayerSkinId);
                    }

                    // A skin is applied only for these four ids, each through its own mesh path
                    // inside the prefab, and the paths must match the prefab hierarchy exactly.
                    // Any other id keeps the prefab's own texture.
                    if (playerId == (int)PlayerEnum.Bruno)
                    {
                        playerInstance.transform.Find("body/f_Bruno_new01/Bruno").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }
                    else if (playerId == (int)PlayerEnum.Cute_Girl)
                    {
                        playerInstance.transform.Find("body/f_Cute_girl_01/Cute_girl").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }
                    else if (playerId == (int)PlayerEnum.Robot)
                    {
                        playerInstance.transform.Find("body/f_Robot_jiaose/Robot").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }
                    else if (playerId == (int)PlayerEnum.Panda)
                    {
                        playerInstance.transform.Find("body/f_Panda_01/Panda").GetComponent<SkinnedMeshRenderer>().material.mainTexture = SkinTexture;
                    }

                   
                    playerInstance.tag = GameObjTag.TAG_PLAYER;
                    // The world position assigned next is what takes effect. Rotation is reset to
                    // identity rather than copied from the spawn marker.
                    playerInstance.transform.localPosition = Vector3.zero;
                    playerInstance.transform.position = mObjSwanPos.transform.position;
                    playerInstance.transform.rotation = Quaternion.Euler(0f, 0f, 0f);

                    shadow = ResourceManager.Instance.GetUIInstanceByName("Shadow");
                    shadow.tag = GameObjTag.TAG_SHADOW;
                    shadow.transform.localPosition = Vector3.zero;
                    // The shadow sits 0.2 units below the spawn point; a spawn at y 10 puts it at
                    // y 9.8.
                    shadow.transform.position = new Vector3(mObjSwanPos.transform.position.x,mObjSwanPos.transform.position.y - 0.2f, mObjSwanPos.transform.position.z);
                    CharacterController shadowController = shadow.GetComponent<CharacterController>();
                    // The shadow is handed to PlayerController only when its prefab carries a
                    // CharacterController.
                    if (shadowController != null)
                    {
                        PlayerController.Static.InitShadow(shadowController);
                    }
                    // The loading screen comes down only after the player and shadow exist.
                    HideLoading();
                }
                break;
            case ChallengeGameState.Ready:
                Debug.LogError("--mCurrentMode--:"+mCurrentMode);
                // Replay mode gets no InputController, so player input is read only during live
                // runs.
                if (mCurrentMode == GameModeEnum.Challenge ||
                   mCurrentMode == GameModeEnum.ChallengeRespond)
                {
                    gameObject.AddComponent<InputController>();
                }
                // Pointer reach is zero for the run so the laser does not interfere; EndPlay
                // restores it.
                mGvrLaserPointer.maxPointerDistance = 0;
                mGvrLaserPointer.defaultReticleDistance = 0;
                break;
            case ChallengeGameState.Playing:
                mObjSnowNormal.SetActive(false);
                mObjSnowFast.SetActive(true);
                PlayerController.Static.GameStart();
                // Only Challenge records. ChallengeRespond plays the same way but without
                // recording.
                if(mCurrentMode == GameModeEnum.Challenge)
                {
                    ReplaySystem.instance.StartRecord();
                }
                mGvrLaserPointer.maxPointerDistance = 0;
                mGvrLaserPointer.defaultReticleDistance = 0;
                break;
            case ChallengeGameState.Replaying:
                mObjSnowNormal.SetActive(false);
                mObjSnowFast.SetActive(true);
                if (mCurrentMode == GameModeEnum.Replay)
                {
                    ReplaySystem.instance.StartReplay();
                }
                break;
            case ChallengeGameState.EndPlay:
                {
                    mObjSnowNormal.SetActive(true);
                    mObjSnowFast.SetActive(false);
                    mGvrLaserPointer.maxPointerDistance = Constants.LASER_MAX_DIS;
                    mGvrLaserPointer.defaultReticleDistance = Constants.LASER_DEFAULT_DIS;

                    // The camera pivot and UI root move under the end-of-level parent, both with
                    // zero local rotation. The UI sits at local (0, 2, 4) and the camera at (0, 2,
                    // 0), so the UI appears 4 units straight ahead at eye height.
                    mCameraPivot.transform.SetParent(mObjLevEndControllerPar.transform);
                    mCameraPivot.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    mCameraPivot.transform.localPosition = new Vector3(0f, 2f, 0f);

                    mUIRoot.transform.SetParent(mObjLevEndControllerPar.transform);
                    mUIRoot.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    mUIRoot.transform.localPosition = new Vector3(0, 2f, 4f);

                    PlayerController.Static.EnterEndZoon();

                    // In Challenge mode, a non-empty list of completed action flags shows the
                    // result and uploads data. An empty list instead opens a Yes/No message box of
                    // type ChallengeRetry.
                    if (mCurrentMode == GameModeEnum.Challenge)
                    {
                        List<int> completeFlag = ChallengeManager.instance.GetActionCompleteFlag();
                        if (completeFlag.Count > 0)
                        {
                            mObjCharllengeEndUI.gameObject.SetActive(true);
                            mObjCharllengeEndUI.gameObject.GetComponent<Screen_challenge_result_ui_handler>().ShowChallengeResult();
                            ChallengeManager.instance.SendChallengeData();
                        }
                        else
                        {
                            MessageboxInfo info = new MessageboxInfo();
                            info.mTitle = string.Empty;
                            info.mInfo = TextManager.GetInstance().GetText(52);
                            info.mStyle = eStyle.YesNo;
                            info.mType = eType.ChallengeRetry;
                            MessageboxManager.instance.ShowMessagebox(info);
                        }
                    }

                    // The score is added and the result sent with false only when RespondSame is
                    // false. The respond result screen is shown either way, after the challenge is
                    // marked in progress in the cache.
                    if (mCurrentMode == GameModeEnum.ChallengeRespond)
                    {
                        CacheData.Instance.SetChallengeInProgress(ChallengeManager.instance.ChallengeId);
                        if (!ChallengeManager.instance.RespondSame)
                        {
                            ChallengeManager.instance.AddMyBoardScore();
                            ChallengeManager.instance.SendRespondResult(false);
                        }
                        mObjCharllengeRespondEndUI.SetActive(true);
                        mObjCharllengeRespondEndUI.gameObject.GetComponent<Screen_challenge_respond_ui_handler>().ShowResult();
                    }

                    // MapID is set back to 1 before GameDataManager is told the game has ended.
                    GameDataManager.instance.MapID = 1;
                    GameDataManager.instance.NoteGameEnd();
                }
                break;
        }
    }

    #endregion

    /// <summary>
    /// Both branches parse replay data and then enter Init. DEBUG_REPLAY only changes which string
    /// reaches the parser.
    /// </summary>
    private void GetReplayData()
    {
        if (Constants.DEBUG_REPLAY)
        {
            ReplaySystem.instance.ParseReplayDataFromString(string.Empty);
            state = ChallengeGameState.Init;
        }
        else
        {
            ReplaySystem.instance.ParseReplayDataFromString(ChallengeManager.instance.ChallengeLog);
            state = ChallengeGameState.Init;
        }
    }

    /// <summary>
    /// Used just before leaving the scene. It hides both snow effects and the scene, shows the
    /// loading panel and tints the skybox black. RenderSettings.skybox is the scene's shared skybox
    /// material, which is why HideLoading sets the tint back.
    /// </summary>
    public void ShowLoading()
    {
        mObjSnowNormal.SetActive(false);
        mObjSnowFast.SetActive(false);
        if (mLoadingUI)
        {
            mLoadingUI.SetActive(true);
        }
        GameDataManager.instance.NoteShowOrHideScene(false);
        RenderSettings.skybox.SetColor("_Tint", Color.black);
        mLoadingUI.GetComponent<UI_Loading>().ShowLoading(true);
    }

    /// <summary>
    /// Reverses ShowLoading for the panel and skybox tint only. Snow effects are switched per state
    /// in StateEnter, not here.
    /// </summary>
    private void HideLoading()
    {
        if (mLoadingUI)
        {
            mLoadingUI.SetActive(false);
        }
        RenderSettings.skybox.SetColor("_Tint", Color.gray);
    }
}
