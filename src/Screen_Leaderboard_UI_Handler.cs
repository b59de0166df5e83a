/*
 * Shows a per-map leaderboard with two ranked lists, one for time mode and one for high score,
 * plus the player's own rank and score in each. The lists come from either the global ranking or
 * the Facebook-friend ranking. OnEnable and the map toggles ask RankManager for a ranking. When
 * the leaderboard message reaches InfoUpdate, the screen clears both lists, fills the first page
 * of each from RankManager's lists and shows the player's rows. Each arrow click plays one
 * animation clip, then a coroutine waits 0.2 s, plays the next clip and swaps the entries;
 * mCurCount_TimeMode and mCurCount_HighScore hold the paging position between clicks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// InfoUpdate is the IObserver method, and it acts only on RankManager.MEG_UPDATE_LEADERBOARD;
/// everything it shows is read from RankManager's fields, not from the message data.
/// </summary>
public class Screen_leaderboard_ui_handler : MonoBehaviour , IObserver
{
    private enum LeaderBoardTab
    {
        eNone,
        eHighScore,//成就模式
        eTimeAttack,//时间模式
        eFBFriend//fb好友
    }

    /// <summary>
    /// Map toggles; toggle i stands for map number i + 1, the number passed to RankManager. Start
    /// indexes the first four entries, so the list needs at least four.
    /// </summary>
    public List<Toggle> mTgl_Level = new List<Toggle>();
    /// <summary>
    /// Fixed slots for one page of entries; a page holds as many entries as there are slots.
    /// </summary>
    public List<UI_Leaderboard_Item> mTimeModeItem = new List<UI_Leaderboard_Item>();
    public List<UI_Leaderboard_Item> mHighScoreItem = new List<UI_Leaderboard_Item>();
    public RawImage mPlayerImage;
    public Button mBtn_Home;

    //自己的
    public GameObject mLocalRank;
    public Text mLocalScore_HighScore;
    public Text mLocalScore_TimeMode;    
    public Text mLocalRank_HighScore;
    public Text mLocalRank_TimeMode;

    public Button mLeft_TimeMode;
    public Button mRight_TimeMode;

    public Button mLeft_HighScore;
    public Button mRight_HighScore;
    public Button mBtn_Local;
    public Button mBtn_FaceBook;
    public Text mPlayeName;
    public Text mNoneFriend_TimeMode;
    public Text mNoneFriend_HighScore;

    public Animator mTimeModeAni;
    public Animator mHighScoreModeAni;

    /// <summary>
    /// Index in mCurDataList_TimeMode just past the last entry shown, which is also the number of
    /// entries up to the end of the current page. With five slots and 12 entries it is 5 on page
    /// one, 10 on page two and 12 on page three.
    /// </summary>
    private int mCurCount_TimeMode;
    private int mCurIndex_TimeMode;
    /// <summary>
    /// Same meaning as mCurCount_TimeMode, for the high-score list.
    /// </summary>
    private int mCurCount_HighScore;
    private int mCurIndex_HighScore;
    private int mLocalscore;

    private List<RankData> mCurDataList_TimeMode = new List<RankData>();//时间模式
    private List<RankData> mCurDataList_HighScore = new List<RankData>();//最高纪录

    /// <summary>
    /// Set by FBFriendCallBack and cleared by OnClickLocal and each OnEnable; the map toggles read
    /// it to choose between GetFBLeaderboard and GetLeaderboard.
    /// </summary>
    private bool mFBType;
    /// <summary>
    /// Set from an arrow click until its coroutine has changed the page, so further clicks on that
    /// list are ignored meanwhile.
    /// </summary>
    private bool mTime_Ani;
    private bool mHighScore_Ani;

    private ObjMsgCenter msgCenter;

    /// <summary>
    /// Each time the screen opens it goes back to the global ranking, of the map whose toggle is on.
    /// It sits at y = -20 until InfoUpdate moves it to 10.3 once data arrives.
    /// </summary>
    void OnEnable()
    {
        // Disabling the object stops its running coroutines, which would leave these flags set and
        // lock the arrows; clearing them here unlocks paging on each open.
        mTime_Ani = false;
        mHighScore_Ani = false;

        mFBType = false;
        transform.localPosition = new Vector3(transform.localPosition.x, -20f, transform.localPosition.z);
        // FindIndex gives the zero-based index of the toggle that is on, and + 1 turns it into the
        // map number: with the third toggle on, map 3 is requested. With no toggle on, FindIndex
        // returns -1 and 0 is requested.
        RankManager.instance.GetLeaderboard(mTgl_Level.FindIndex(t => t.isOn) + 1);

        // Global mode shows the button that switches to friends and hides the one that switches
        // back.
        mBtn_Local.gameObject.SetActive(false);
        mBtn_FaceBook.gameObject.SetActive(true);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        // Registers this screen as an observer of the message center, which is how the leaderboard
        // message can reach InfoUpdate.
        msgCenter.Registe(this);

    }

    void Start()
    {
        InitDatamodel();

        // The map table is built on demand, because the toggle set-up below reads each map's icon
        // through GetHighScoreMode.
        if (ClientTableDataManager.Instance.mTableHighScoreInfo == null)
        {
            ClientTableDataManager.Instance.InitHighScoreMode();
        }

        // The if tests only that the entry refers to a live Toggle. Each toggle gets its map's
        // icon from Resources under icon/map/, a label from TextManager, and a listener for the
        // matching OnValueChangeLevel handler.
        if (mTgl_Level[0])
        {
            mTgl_Level[0].transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("icon/map/" + ClientTableDataManager.Instance.GetHighScoreMode(1).mIcon, typeof(Texture)) as Texture;
            mTgl_Level[0].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(94);
            mTgl_Level[0].onValueChanged.AddListener(OnValueChangeLevel1);
        }
        if (mTgl_Level[1])
        {
            mTgl_Level[1].transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("icon/map/" + ClientTableDataManager.Instance.GetHighScoreMode(2).mIcon, typeof(Texture)) as Texture;
            mTgl_Level[1].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(95);
            mTgl_Level[1].onValueChanged.AddListener(OnValueChangeLevel2);
        }
        if (mTgl_Level[2])
        {
            mTgl_Level[2].transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("icon/map/" + ClientTableDataManager.Instance.GetHighScoreMode(3).mIcon, typeof(Texture)) as Texture;
            mTgl_Level[2].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(96);
            mTgl_Level[2].onValueChanged.AddListener(OnValueChangeLevel3);
        }
        if (mTgl_Level[3])
        {
            mTgl_Level[3].transform.Find("RawImage").GetComponent<RawImage>().texture = Resources.Load("icon/map/" + ClientTableDataManager.Instance.GetHighScoreMode(4).mIcon, typeof(Texture)) as Texture;
            mTgl_Level[3].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(97);
            mTgl_Level[3].onValueChanged.AddListener(OnValueChangeLevel4);
        }        
        // Each arrow button is tied to its paging handler when its field is set.
        if (mRight_TimeMode)
        {
            mRight_TimeMode.onClick.AddListener(OnClickRight_TimeMode);
        }

        if (mLeft_TimeMode)
        {
            mLeft_TimeMode.onClick.AddListener(OnClickLeft_TimeMode);
        }

        if (mRight_HighScore)
        {
            mRight_HighScore.onClick.AddListener(OnClickRight_HighScore);
        }

        if (mLeft_HighScore)
        {
            mLeft_HighScore.onClick.AddListener(OnClickLeft_HighScore);
        } 
        // These three buttons have no null test, so they must be assigned in the scene.
        mBtn_Local.onClick.AddListener(OnClickLocal);
        mBtn_Home.onClick.AddListener(OnClickHome);
        mBtn_FaceBook.onClick.AddListener(OnClickFB);

        // The four arrows and the three other buttons all play the hover sound through OnMove when
        // the pointer enters them.
        UI_Event ev = UI_Event.Get(mRight_TimeMode);
        ev.onEnter = OnMove;
      
        ev = UI_Event.Get(mLeft_TimeMode);
        ev.onEnter = OnMove;

        ev = UI_Event.Get(mRight_HighScore);
        ev.onEnter = OnMove;

        ev = UI_Event.Get(mLeft_HighScore);
        ev.onEnter = OnMove;

        ev = UI_Event.Get(mBtn_Home);
        ev.onEnter = OnMove;

        ev = UI_Event.Get(mBtn_FaceBook);
        ev.onEnter = OnMove;

        ev = UI_Event.Get(mBtn_Local);
        ev.onEnter = OnMove;


        // This matches the map 1 toggle that is on when the screen first opens, whose ranking
        // OnEnable requested, so the selected level and the shown data agree.
        RankManager.instance.mRankLevel = RankManager.ERankLevel.eHolyMountain;
        // The name always comes from the account; the picture is set only when Facebook is logged
        // in, otherwise mPlayerImage keeps what it already shows.
        mPlayeName.text = AccountService.Instance.Name;
        if (FacebookUnityPlugin.IsLogin())
        {
            // When DownloadFace returns true the picture is fetched by LoadImg; when it returns
            // false it is applied straight away through UpdateFBIcon.
            if (FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()))
            {
                StartCoroutine(LoadImg());
            }
            else
            {
                FBFaceManager.instance.UpdateFBIcon(mPlayerImage, FacebookUnityPlugin.GetFace());
            }
        }
    }

    /// <summary>
    /// Fetches the profile picture and, when it downloaded without error, caches it under its URL
    /// and then applies it, so later opens take the cached branch in Start.
    /// </summary>
    private IEnumerator LoadImg()
    {
        WWW www = new WWW(FacebookUnityPlugin.GetFace());
        yield return www;
        // A failed request leaves the cache and the image unchanged; the request is disposed in
        // either case.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            FBFaceManager.instance.CacheTheImage(FacebookUnityPlugin.GetFace(), www.texture);
            FBFaceManager.instance.UpdateFBIcon(mPlayerImage, FacebookUnityPlugin.GetFace());
        }
        www.Dispose();
    }

    private void OnMove(PointerEventData eventData, UI_Event ev)
    {
        // Both arguments are ignored; every hooked element plays the same hover sound.
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InfoUpdate(System.Object data, string msgName)
    {
        if (msgName == RankManager.MEG_UPDATE_LEADERBOARD)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, 10.3f, transform.localPosition.z);
            // Hiding the arrows and zeroing the counts makes UpdatePage start at the first entry;
            // the fill methods show the right arrow again only when a list is longer than one
            // page.
            mRight_TimeMode.gameObject.SetActive(false);
            mLeft_TimeMode.gameObject.SetActive(false);
            mLeft_HighScore.gameObject.SetActive(false);
            mRight_HighScore.gameObject.SetActive(false);
            mCurCount_TimeMode = 0;
            mCurCount_HighScore = 0;
            mLocalscore = 0;

            for (int i = 0; i < mTimeModeItem.Count; i++) //时间模式
            {
                mTimeModeItem[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mHighScoreItem.Count; i++) //最高纪录
            {
                mHighScoreItem[i].gameObject.SetActive(false);
            }
            // UpdatePage calls SetLocalData again after the lists are filled.
            SetLocalData();
            UpdatePage();
        }
    }

    public void OnClickFB()
    {
        // Logged in: friend data is requested and FBFriendCallBack switches the screen. Not logged
        // in: a yes/no prompt of type Login_Need_FB is shown and this screen is closed.
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        if (FacebookUnityPlugin.IsLogin())
        {
            FacebookUnityPlugin.RequestFriendInfos(FBFriendCallBack);
        }
        else
        {
            MessageboxInfo info = new MessageboxInfo();
            info.mInfo = TextManager.GetInstance().GetText(60);
            info.mStyle = eStyle.YesNo;
            info.mType = eType.Login_Need_FB;
            MessageboxManager.instance.ShowMessagebox(info);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches into friend mode. Later toggle changes then call GetFBLeaderboard instead of
    /// GetLeaderboard. It reloads the selected map.
    /// </summary>
    void FBFriendCallBack()
    {
        mFBType = true;
        Debug.LogError("FBFriendCallBack");
        // The map comes from mRankLevel, which Start and the toggle handlers keep in step with the
        // selected toggle.
        RankManager.instance.GetFBLeaderboard((int)RankManager.instance.mRankLevel);
        mBtn_FaceBook.gameObject.SetActive(false);
        mBtn_Local.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns to the global ranking of the selected map and swaps the two mode buttons back.
    /// </summary>
    public void OnClickLocal()
    {       
        mFBType = false;
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        // Uses the same stored map as FBFriendCallBack, so going back to the global ranking keeps
        // the selected map.
        RankManager.instance.GetLeaderboard((int)RankManager.instance.mRankLevel);
        mBtn_FaceBook.gameObject.SetActive(true);
        mBtn_Local.gameObject.SetActive(false);
    }

    public void OnClickHome()
    {
        Debug.LogError("OnClickHome");
        // GetComponentInParent also checks this object itself, then its parents, for the
        // UI_Controller whose HomeClick runs.
        GetComponentInParent<UI_Controller>().HomeClick();
    }

    private void StopAni()
    {
        StopCoroutine(Ani_TimeMode_Left());
        StopCoroutine(Ani_TimeMode_Right());
    }

    public void OnClickLeft_TimeMode()
    {
        // The guard allows one page move per animation; Ani_TimeMode_Left clears the flag only
        // after the page has changed. Play restarts the clip from time 0 on layer 0.
        if (mTime_Ani) return;
        mTime_Ani = true;
        StopAni();
        mTimeModeAni.Play("Listitem_animation_left01", 0, 0f);
        StartCoroutine(Ani_TimeMode_Left());
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
    }

    public void OnClickRight_TimeMode()
    {
        // Same guard as OnClickLeft_TimeMode; the right-hand coroutine moves forward instead.
        if (mTime_Ani) return;
        mTime_Ani = true;
        StopAni();
        mTimeModeAni.Play("Listitem_animation_right01", 0, 0f);
        StartCoroutine(Ani_TimeMode_Right());
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
    }
    public void OnClickLeft_HighScore()
    {
        // The high-score list has its own flag and animator, so both lists can page at the same
        // time.
        if (mHighScore_Ani) return;
        mHighScore_Ani = true;
        StopAni();
        mHighScoreModeAni.Play("Listitem_animation_left01", 0, 0f);
        StartCoroutine(Ani_HighScore_Left());
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
    }
    public void OnClickRight_HighScore()
    {
        if (mHighScore_Ani) return;
        mHighScore_Ani = true;
        StopAni();
        mHighScoreModeAni.Play("Listitem_animation_right01", 0, 0f);
        StartCoroutine(Ani_HighScore_Right());
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
    }

    #region Toggle
    /// <summary>
    /// Hides every slot of both lists so the old map's entries vanish as soon as another map is
    /// picked; InfoUpdate fills them again when the new ranking arrives.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < mTimeModeItem.Count; i++)//时间模式
        {
            mTimeModeItem[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < mHighScoreItem.Count; i++)//最高纪录
        {
            mHighScoreItem[i].gameObject.SetActive(false);
        }
    }

    public void OnValueChangeLevel1(bool IsOn)
    {
        // A toggle reports both turning off and turning on; only turning on does anything, so a
        // change of map sends one request and plays one sound.
        if (IsOn)
        {
            Init();
            // mRankLevel is stored before the request, so a later switch between friend and global
            // rankings reloads this map.
            RankManager.instance.mRankLevel = RankManager.ERankLevel.eHolyMountain;
            // The current mode, friend or global, is kept while the map changes.
            if (mFBType)
            {
                RankManager.instance.GetFBLeaderboard(1);
            }
            else
            {
                RankManager.instance.GetLeaderboard(1);
            }
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }

    /// <summary>
    /// Same steps as OnValueChangeLevel1, for map 2 and its rank level.
    /// </summary>
    public void OnValueChangeLevel2(bool IsOn)
    {
        if (IsOn)
        {
            Init();
            RankManager.instance.mRankLevel = RankManager.ERankLevel.eHiphopLand;
            if (mFBType)
            {
                RankManager.instance.GetFBLeaderboard(2);
            }
            else
            {
                RankManager.instance.GetLeaderboard(2);
            }
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }

    public void OnValueChangeLevel3(bool IsOn)
    {
        if (IsOn)
        {
            Init();
            RankManager.instance.mRankLevel = RankManager.ERankLevel.eRobotPlanet;
            if (mFBType)
            {
                RankManager.instance.GetFBLeaderboard(3);
            }
            else
            {
                RankManager.instance.GetLeaderboard(3);
            }
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }

    public void OnValueChangeLevel4(bool IsOn)
    {
        if (IsOn)
        {
            Init();
            RankManager.instance.mRankLevel = RankManager.ERankLevel.eMoonLand;
            if (mFBType)
            {
                RankManager.instance.GetFBLeaderboard(4);
            }
            else
            {
                RankManager.instance.GetLeaderboard(4);
            }
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }
    /// <summary>
    /// Same steps as OnValueChangeLevel1, for map 5; Start wires only the first four toggles to
    /// these handlers.
    /// </summary>
    public void OnValueChangeLevel5(bool IsOn)
    {
        if (IsOn)
        {
            Init();
            RankManager.instance.mRankLevel = RankManager.ERankLevel.eMysteryValley;
            if (mFBType)
            {
                RankManager.instance.GetFBLeaderboard(5);
            }
            else
            {
                RankManager.instance.GetLeaderboard(5);
            }
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }

    public void OnValueChangeLevel6(bool IsOn)
    {
        if (IsOn)
        {
            Init();
            RankManager.instance.mRankLevel = RankManager.ERankLevel.eToyWorld;
            if (mFBType)
            {
                RankManager.instance.GetFBLeaderboard(6);
            }
            else
            {
                RankManager.instance.GetLeaderboard(6);
            }
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        }
    }
   
    #endregion

    private void UpdatePage()
    {
        // Fills the first page of both lists, then the player's own rows.
        UpdateTimePage();
        UpdateHighScorePage();
        SetLocalData();
    }

    private void UpdateTimePage()
    {
        // Starting from 0, the loop shows entries 0 up to the slot count, so i and
        // mCurCount_TimeMode stay equal; with 5 slots and 3 entries, three slots show and the
        // count ends at 3.
        mCurCount_TimeMode = 0;
        mCurDataList_TimeMode = RankManager.instance.mRankData_TimeMode_List;
        mNoneFriend_TimeMode.gameObject.SetActive(false);

        if (mCurDataList_TimeMode != null && mCurDataList_TimeMode.Count > 0)
        {
            for (int i = 0; i < mTimeModeItem.Count; i++)
            {
                mTimeModeItem[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mCurDataList_TimeMode.Count; i++)
            {
                if (i < mTimeModeItem.Count)
                {
                    mTimeModeItem[i].gameObject.SetActive(true);
                    mTimeModeItem[i].Init(mCurDataList_TimeMode[mCurCount_TimeMode]);
                    mCurCount_TimeMode++;
                }
            }
            // More entries than slots: on the first page only the right arrow shows. Example: 12
            // entries, 5 slots, count 5, and 12 > 5. Otherwise the arrows stay hidden as
            // InfoUpdate left them.
            if (mCurDataList_TimeMode.Count > mCurCount_TimeMode)
            {
                mRight_TimeMode.gameObject.SetActive(true);
                mLeft_TimeMode.gameObject.SetActive(false);
            }
        }
        else
        {
            // A null or empty list shows the empty-list label, text 74, with no slots visible.
            mNoneFriend_TimeMode.gameObject.SetActive(true);
            mNoneFriend_TimeMode.text = TextManager.GetInstance().GetText(74);
        }
    }

    private void UpdateHighScorePage()
    {
        // Works like UpdateTimePage, with the high-score list, slots, label and arrows.
        mCurCount_HighScore = 0;
        mCurDataList_HighScore = RankManager.instance.mRankData_HighScore_List;
        mNoneFriend_HighScore.gameObject.SetActive(false);
        if (mCurDataList_HighScore != null && mCurDataList_HighScore.Count > 0)
        {
            for (int i = 0; i < mHighScoreItem.Count; i++)
            {
                mHighScoreItem[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < mCurDataList_HighScore.Count; i++)
            {
                if (i<mHighScoreItem.Count)
                {
                    mHighScoreItem[i].gameObject.SetActive(true);
                    mHighScoreItem[i].Init(mCurDataList_HighScore[mCurCount_HighScore]);
                    mCurCount_HighScore++;
                }
            }
            if (mCurDataList_HighScore.Count > mCurCount_HighScore)
            {
                mRight_HighScore.gameObject.SetActive(true);
                mLeft_HighScore.gameObject.SetActive(false);
            }
        }
        else
        {
            mNoneFriend_HighScore.gameObject.SetActive(true);
            mNoneFriend_HighScore.text = TextManager.GetInstance().GetText(74);
        }
    }

    /// <summary>
    /// 时间模式-下一页
    /// </summary>
    private IEnumerator Ani_TimeMode_Right()
    {

        // The 0.2 s wait lets the clip started by the click play before the entries change and the
        // second clip starts.
        yield return new WaitForSeconds(0.2f);
        mTimeModeAni.Play("Listitem_animation_right02", 0, 0f);
        NextPage_TimeMode(true);
        mTime_Ani = false;
    }

    /// <summary>
    /// 时间模式-上一页
    /// </summary>
    private IEnumerator Ani_TimeMode_Left()
    {

        yield return new WaitForSeconds(0.2f);
        mTimeModeAni.Play("Listitem_animation_left02", 0, 0f);
        NextPage_TimeMode(false);
        mTime_Ani = false;
    }

    /// <summary>
    /// 最高纪录-下一页
    /// </summary>
    private IEnumerator Ani_HighScore_Right()
    {

        // Same timing as the time-mode coroutines, for the high-score list and its own animator.
        yield return new WaitForSeconds(0.2f);
        mHighScoreModeAni.Play("Listitem_animation_right02", 0, 0f);
        NextPage_HighScore(true);
        mHighScore_Ani = false;
    }

    /// <summary>
    /// 最高纪录-上一页
    /// </summary>
    private IEnumerator Ani_HighScore_Left()
    {

        yield return new WaitForSeconds(0.2f);
        mHighScoreModeAni.Play("Listitem_animation_left02", 0, 0f);
        NextPage_HighScore(false);
        mHighScore_Ani = false;
    }

    private void NextPage_TimeMode(bool isRight)
    {
        if (isRight)
        {            
            if (mCurDataList_TimeMode != null)
            {
                // Shows the next page from mCurCount_TimeMode, at most one slot's worth. Example:
                // 12 entries, 5 slots, count 5: remaining is 7, entries 5 to 9 show and the count
                // becomes 10. Another right click leaves remaining 2, so entries 10 and 11 fill
                // the first two slots and the count becomes 12.
                for (int i = 0; i < mTimeModeItem.Count; i++)
                {
                    mTimeModeItem[i].gameObject.SetActive(false);
                }
                int remaining = mCurDataList_TimeMode.Count - mCurCount_TimeMode;
                mCurIndex_TimeMode = remaining;
                for (int i = 0; i < remaining; i++)
                {
                    if (i < mTimeModeItem.Count)
                    {
                        mTimeModeItem[i].gameObject.SetActive(true);
                        mTimeModeItem[i].Init(mCurDataList_TimeMode[mCurCount_TimeMode]);
                        mCurCount_TimeMode++;
                    }
                }
            }
        }
        else//上一页
        {
            if (mCurDataList_TimeMode != null)
            {
                // Subtracting the active slots returns to the first entry of the page being left,
                // and subtracting 5 more reaches the start of the page before it. Example: count
                // 12 with 2 slots active gives 12 - 2 - 5 = 5, entries 5 to 9 show and the count
                // is 10; another left gives 10 - 5 - 5 = 0. This lands on a page start when there
                // are five slots.
                int currentCount = 0;
                for (int i = 0; i < mTimeModeItem.Count; i++)
                {
                    if (mTimeModeItem[i].gameObject.activeSelf)
                    {
                        currentCount++;
                    }
                    mTimeModeItem[i].gameObject.SetActive(false);
                }
                mCurCount_TimeMode = mCurCount_TimeMode - currentCount - 5;
                // Every slot is filled, since each page before the last is full.
                for (int i = 0; i < mTimeModeItem.Count; i++)
                {
                    mTimeModeItem[i].gameObject.SetActive(true);
                    mTimeModeItem[i].Init(mCurDataList_TimeMode[mCurCount_TimeMode]);
                    mCurCount_TimeMode++;
                }
            }
        }

        // With the count at most one page, the first page is showing: right arrow only. With
        // entries left after the count, a middle page: both arrows. With none left, the last page:
        // left arrow only. With 12 entries and 5 slots, counts 5, 10 and 12 give these three
        // cases.
        if (mCurCount_TimeMode <= mTimeModeItem.Count)
        {
            mRight_TimeMode.gameObject.SetActive(true);
            mLeft_TimeMode.gameObject.SetActive(false);
        }
        else
        {
            if ((mCurDataList_TimeMode.Count - mCurCount_TimeMode) > 0)
            {
                mRight_TimeMode.gameObject.SetActive(true);
                mLeft_TimeMode.gameObject.SetActive(true);
            }
            else
            {
                mRight_TimeMode.gameObject.SetActive(false);
                mLeft_TimeMode.gameObject.SetActive(true);
            }
        }
    }

    private void NextPage_HighScore(bool isRight)
    {

        // Mirrors NextPage_TimeMode for the high-score list, including the step back by 5 and the
        // same arrow rules.
        if (isRight)
        {
            if (mCurDataList_HighScore != null)
            {
                for (int i = 0; i < mHighScoreItem.Count; i++)
                {
                    mHighScoreItem[i].gameObject.SetActive(false);
                }
                int remaining = mCurDataList_HighScore.Count - mCurCount_HighScore;
                mCurIndex_HighScore = remaining;
                for (int i = 0; i < remaining; i++)
                {
                    if (i < mHighScoreItem.Count)
                    {
                        mHighScoreItem[i].gameObject.SetActive(true);
                        mHighScoreItem[i].Init(mCurDataList_HighScore[mCurCount_HighScore]);
                        mCurCount_HighScore++;
                    }
                }
            }
        }
        else//上一页
        {
            if (mCurDataList_HighScore != null)
            {
                int currentCount = 0;
                for (int i = 0; i < mHighScoreItem.Count; i++)
                {
                    if (mHighScoreItem[i].gameObject.activeSelf)
                    {
                        currentCount++;
                    }
                    mHighScoreItem[i].gameObject.SetActive(false);
                }
                mCurCount_HighScore = mCurCount_HighScore - currentCount - 5;
                for (int i = 0; i < mHighScoreItem.Count; i++)
                {
                    
                    mHighScoreItem[i].gameObject.SetActive(true);
                    mHighScoreItem[i].Init(mCurDataList_HighScore[mCurCount_HighScore]);
                    mCurCount_HighScore++;
                }
            }
        }

        if (mCurCount_HighScore <= mHighScoreItem.Count)
        {
            mRight_HighScore.gameObject.SetActive(true);
            mLeft_HighScore.gameObject.SetActive(false);
        }
        else
        {
            if ((mCurDataList_HighScore.Count - mCurCount_HighScore) > 0)
            {
                mRight_HighScore.gameObject.SetActive(true);
                mLeft_HighScore.gameObject.SetActive(true);
            }
            else
            {
                mRight_HighScore.gameObject.SetActive(false);
                mLeft_HighScore.gameObject.SetActive(true);
            }
        }
    }

    private void SetLocalData()
    {
        // Null means no own time-mode record: text 54 and an empty score. A rank above 0 is put
        // into the format string of text 150; a rank of 0 or less shows text 53.
        if (RankManager.instance.mCurRankRepData_TimeMode != null)
        {
            if (RankManager.instance.mCurRankRepData_TimeMode.mRank > 0)
            {
                mLocalRank_TimeMode.text = StringFormatter.Format(TextManager.GetInstance().GetText(150), RankManager.instance.mCurRankRepData_TimeMode.mRank);
            }
            else
            {
                mLocalRank_TimeMode.text = TextManager.GetInstance().GetText(53);
            }
            // The time-mode score is taken as seconds and turned into a time string, while the
            // high score below is shown as a plain number.
            mLocalScore_TimeMode.text = Utils.TimeSecondToString(RankManager.instance.mCurRankRepData_TimeMode.mLeagueScore);
        }
        else
        {
            mLocalRank_TimeMode.text = TextManager.GetInstance().GetText(54);
            mLocalScore_TimeMode.text = string.Empty;
        }

        // Same rules as the time-mode record, for the high-score record.
        if (RankManager.instance.mCurRankRepData_HighScore != null)
        {
            if (RankManager.instance.mCurRankRepData_HighScore.mRank > 0)
            {
                mLocalRank_HighScore.text = StringFormatter.Format(TextManager.GetInstance().GetText(150), RankManager.instance.mCurRankRepData_HighScore.mRank);
            }
            else
            {
                mLocalRank_HighScore.text = TextManager.GetInstance().GetText(53);
            }
            mLocalScore_HighScore.text = RankManager.instance.mCurRankRepData_HighScore.mLeagueScore.ToString();
        }
        else
        {
            mLocalRank_HighScore.text = TextManager.GetInstance().GetText(54);
            mLocalScore_HighScore.text = string.Empty;
        }
    }
}
