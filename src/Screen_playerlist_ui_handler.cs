/*
 * Shows a paged list of challenge players, either random players or Facebook friends, in the fixed
 * slot objects of mListGroup, together with the user's name, win/loss counts and Facebook picture.
 * Start registers the component as an observer with ObjMsgCenter. Lists are requested from
 * PlayerListManager by OnEnable, by the Update timer and by the mode buttons; the results come
 * back through InfoUpdate, whose message name sets the mode before the view is redrawn. mCurIndex
 * marks the first item shown and mCurCount one past the last. OnRight and OnLeft play an animation
 * and move the page 0.2 s later, and UpdateBtn shows the arrow buttons from these counts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.EventSystems;

public class Screen_playerlist_ui_handler : MonoBehaviour, IObserver
{
    public RawImage mPlayerImage;

    public Button mBtn_RandomPlayer;

    public Button mBtn_FBFriends;

    public Button mBtn_Back;

    public Button mBtn_Invite;

    public Button mBtn_Left;
    public Button mBtn_Right;

    public Text mTitle;
    public Text mNo_FB_Friend;

    //player_name.
    public Text mTxt_Name;

    public Text mTxt_Win;

    public Text mTxt_Lose;

    public Animator mAnimator;

    /// <summary>
    /// Every slot needs a UI_PlayerList_Item component, and the number of slots is the page size.
    /// </summary>
    public GameObject[] mListGroup;

    /// <summary>
    /// Replaced by each InfoUpdate; the `as` cast leaves it null when the data is not such a list.
    /// </summary>
    List<ObjChallengePlayerInfo> mPlayerList;

    ObjMsgCenter msgCenter;

    /// <summary>
    /// One past the index of the last item shown; UpdateBtn compares it with the list size.
    /// </summary>
    private int mCurCount;
    /// <summary>
    /// Index of the first item on the current page; UpdatePlayerListView redraws from here.
    /// </summary>
    private int mCurIndex;

    /// <summary>
    /// Seconds since the last list arrived in each mode; InfoUpdate zeroes the matching timer.
    /// </summary>
    private float mTimer;
    private float mTimer_FB;

    /// <summary>
    /// True between OnEnable and OnDisable; Update only polls while it is set.
    /// </summary>
    private bool mIsActive;

    /// <summary>
    /// Set by the type of the last InfoUpdate message; OnEnable reads it to choose which list to
    /// request.
    /// </summary>
    private bool mIsFB;

    /// <summary>
    /// Blocks a second page turn until the running Ani_Left or Ani_Right coroutine clears it.
    /// </summary>
    private bool mAniIsPlay;

    // Use this for initialization
    void Start()
    {
        //login true일때만 해당..
        mTxt_Name.text = AccountService.Instance.Name;
        // Read once here, so later enables keep showing these values.
        mTxt_Win.text = AccountService.Instance.Win.ToString();
        mTxt_Lose.text = AccountService.Instance.Lose.ToString();

        mBtn_Back.onClick.AddListener(OnClickBack);
        mBtn_Invite.onClick.AddListener(OnClickInvite);

        mBtn_Right.onClick.AddListener(OnRight);
        mBtn_Left.onClick.AddListener(OnLeft);

        if(mBtn_RandomPlayer)
        {
            mBtn_RandomPlayer.onClick.AddListener(OnValueChangeRandomPlayer);
        }

        if(mBtn_FBFriends)
        {
            mBtn_FBFriends.onClick.AddListener(OnValueChangeFB);
        }
        
        UI_Event e = UI_Event.Get(mBtn_Back);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_FBFriends);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_RandomPlayer);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_Invite);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_Right);
        e.onEnter = OnMove;

        e = UI_Event.Get(mBtn_Left);
        e.onEnter = OnMove;

        // All slots stay hidden until the first list arrives.
        InitList();

        InitDatamodel();
        
        //FB_PROFILE icon set..
        if (FacebookUnityPlugin.IsLogin())
        {
            // When DownloadFace returns true, LoadImg fetches the image and then applies it;
            // otherwise the icon is applied at once.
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

    IEnumerator LoadImg()
    {
        WWW www = new WWW(FacebookUnityPlugin.GetFace());
        yield return www;
        // The icon is set only for a finished request with no error, and the request is disposed
        // either way.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            FBFaceManager.instance.CacheTheImage(FacebookUnityPlugin.GetFace(), www.texture);
            FBFaceManager.instance.UpdateFBIcon(mPlayerImage, FacebookUnityPlugin.GetFace());
        }
        www.Dispose();
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    private void OnEnable()
    {
        // Each enable starts on the first page, with the panel at y -2 and the connecting UI
        // hidden.
        Reset();
        mAniIsPlay = false;
        mIsActive = true;

        // Facebook mode needs both an active login and a last list that was a Facebook list; on
        // the first enable mIsFB is false, so the random list is requested.
        if (FacebookUnityPlugin.IsLogin() && mIsFB)
        {
            mTitle.text = TextManager.GetInstance().GetText(76);
            mBtn_RandomPlayer.gameObject.SetActive(true);
            mBtn_FBFriends.gameObject.SetActive(false);
            mBtn_Invite.gameObject.SetActive(true);

            PlayerListManager.instance.GetFBPlayerList();
        }
        else
        {
            mTitle.text = TextManager.GetInstance().GetText(75);
            mBtn_RandomPlayer.gameObject.SetActive(false);
            mBtn_FBFriends.gameObject.SetActive(true);
            mBtn_Invite.gameObject.SetActive(false);

            PlayerListManager.instance.GetPlayerList(0);
        }
        
        // Here the icon is refreshed only when DownloadFace returns false; no download is started.
        if (FacebookUnityPlugin.IsLogin())
        {
            if (!FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()))
            {
               FBFaceManager.instance.UpdateFBIcon(mPlayerImage, FacebookUnityPlugin.GetFace());
            }
        }
    }

    private void OnDisable()
    {
        mIsActive = false;
    }

    /// <summary>
    /// Polls the list of the current mode. Because InfoUpdate zeroes the matching timer, each
    /// response restarts the wait of M_UI_DATA_PLAYER_LIST_REFERSH seconds.
    /// </summary>
    private void Update()
    {
        if (mIsActive)
        {
            if (!mIsFB)
            {
                mTimer += Time.deltaTime;

                if (mTimer > Constants.M_UI_DATA_PLAYER_LIST_REFERSH)
                {
                    mTimer = 0;
                    PlayerListManager.instance.GetPlayerList(0);
                }
            }
            else
            {
                mTimer_FB += Time.deltaTime;

                if(mTimer_FB > Constants.M_UI_DATA_PLAYER_LIST_REFERSH)
                {
                    mTimer_FB = 0;
                    PlayerListManager.instance.GetFBPlayerList();
                }
            }
        }
    }
    
    public void InfoUpdate(object data, string msgName)
    {
        if (msgName == PlayerListManager.MEG_UPDATE_PLAYER_LIST)
        {
            // Paging resets only when the mode changes. A refresh in the same mode keeps the
            // current page from mCurIndex while the list still reaches it.
            if (mIsFB)
            {
                Reset();
            }

            mIsFB = false;
            mTitle.text = TextManager.GetInstance().GetText(75);
            mNo_FB_Friend.gameObject.SetActive(false);

            mPlayerList = data as List<ObjChallengePlayerInfo>;
            UpdatePlayerListView();
            UpdateBtn();
            mTimer = 0;
        }

        // A null or empty Facebook list shows text 74; setting mCurCount to 0 makes UpdateBtn hide
        // both arrows.
        if (msgName == PlayerListManager.MEG_UPDATE_FB_PLAYER_LIST)
        {
            if (!mIsFB)
            {
                Reset();
            }

            mIsFB = true;
            mTitle.text = TextManager.GetInstance().GetText(76);
            mNo_FB_Friend.gameObject.SetActive(false);
            mPlayerList = data as List<ObjChallengePlayerInfo>;

            //친구목록 없을때 표시 내용
            if (mPlayerList == null || mPlayerList.Count == 0)
            {
                InitList();
                mCurIndex = 0;
                mCurCount = 0;
                mNo_FB_Friend.gameObject.SetActive(true);
                mNo_FB_Friend.text = TextManager.GetInstance().GetText(74);
            }
            else
                UpdatePlayerListView();
            UpdateBtn();
            mTimer_FB = 0;
           
        }
    }

    /// <summary>
    /// The first half of the animation plays now; Ani_Right swaps the items after 0.2 s and plays
    /// the second half.
    /// </summary>
    public void OnRight()
    {
        if (mAniIsPlay)
            return;

        mAniIsPlay = true;

        StopAni();
        mAnimator.Play("playerlist_listitem_right01", 0, 0);
        StartCoroutine(Ani_Right());

        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
    }

    public void OnLeft()
    {

        if (mAniIsPlay)
            return;

        mAniIsPlay = true;

        StopAni();

        mAnimator.Play("playerlist_listitem_left01", 0, 0);
        StartCoroutine(Ani_Left());

        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
    }

    private void StopAni()
    {
        StopCoroutine(Ani_Right());
        StopCoroutine(Ani_Left());
    }

    IEnumerator Ani_Right()
    {
        yield return new WaitForSeconds(0.2f);
        mAnimator.Play("playerlist_listitem_right02", 0, 0);
        NextPage_Right();
        mAniIsPlay = false;
    }

    IEnumerator Ani_Left()
    {
        yield return new WaitForSeconds(0.2f);
        mAnimator.Play("playerlist_listitem_left02", 0, 0);
        NextPage_Left();
        mAniIsPlay = false;
    }
    
    /// <summary>
    /// current works out to mCurCount. For example, with 12 players and 5 slots and mCurCount at 5,
    /// slots show items 5–9 and mCurCount becomes 10; the next call shows items 10–11 and leaves
    /// mCurCount at 12.
    /// </summary>
    private void NextPage_Right()
    {
        if (mPlayerList != null)
        {

            InitList();
            int current = (mPlayerList.Count - (mPlayerList.Count - mCurCount));
            mCurCount = current;
            mCurIndex = mCurCount;
            
            for (int i = 0; i < mPlayerList.Count - current; i++)
            {
                if(i< mListGroup.Length)
                {
                    mListGroup[i].SetActive(true);
                    mListGroup[i].GetComponent<UI_PlayerList_Item>().InitItem(mIsFB, mPlayerList[mCurCount]);
                    mCurCount++;
                }
            }
            UpdateBtn();
        }
    }

    /// <summary>
    /// Steps back by the number of slots now active plus 5. For example, with five slots, mCurCount
    /// 12 and 2 slots active, 12-2-5 = 5, so items 5–9 are shown and mCurCount becomes 10; from 10
    /// with 5 active it goes to 0.
    /// </summary>
    private void NextPage_Left()
    {
        if (mPlayerList != null)
        {

            int  currentCount = 0;

            for(int i=0;i< mListGroup.Length;i++)
            {
                if(mListGroup[i].gameObject.activeSelf)
                {
                    currentCount++;
                }
                mListGroup[i].gameObject.SetActive(false);
            }

            mCurCount = mCurCount - currentCount - 5 ;
            mCurIndex = mCurCount;
           
            for (int i = 0; i < mListGroup.Length; i++)
            {
                mListGroup[i].gameObject.SetActive(true);
                mListGroup[i].GetComponent<UI_PlayerList_Item>().InitItem(mIsFB, mPlayerList[mCurCount]);
                mCurCount++;
            }
            UpdateBtn();
        }
    }

    /// <summary>
    /// With 12 players and 5 slots: at mCurCount 5 only Right shows, at 10 both show, and at 12
    /// only Left shows, because 12-5 &gt; 0.
    /// </summary>
    private void UpdateBtn()
    {
        mBtn_Right.gameObject.SetActive(false);
        mBtn_Left.gameObject.SetActive(false);

        if (mPlayerList != null)
        {
            if (mCurCount < mPlayerList.Count)
            {
                mBtn_Right.gameObject.SetActive(true);
            }
            if (mCurCount-mListGroup.Length >0)
            {
                mBtn_Left.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills slots from mCurIndex and sets mCurCount one past the last slot filled, so a refreshed
    /// list that grew or shrank pages on from what it shows; a refresh that leaves nothing on the
    /// current page goes back to the first page.
    /// </summary>
    private void UpdatePlayerListView()
    {
        InitList();
        // If the list shrank below the current page, for example mCurIndex 10 with 8 players, the
        // view goes back to the first page.
        if (mCurIndex >= mPlayerList.Count)
        {
            mCurIndex = 0;
        }
       
        for (int i = 0; i < mPlayerList.Count; i++)
        {
            if(mListGroup.Length>i)
            {
                if(mCurIndex+i < mPlayerList.Count)
                {
                    mListGroup[i].SetActive(true);
                    mListGroup[i].GetComponent<UI_PlayerList_Item>().InitItem(mIsFB, mPlayerList[mCurIndex + i]);
                }
            }
        }
        // For example, with mCurIndex 5, five slots and 8 players, Clamp(10, 0, 8) gives 8, so
        // items 5–7 are shown and Right is hidden.
        mCurCount = Mathf.Clamp(mCurIndex + mListGroup.Length, 0, mPlayerList.Count);
    }

    private void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        // Pairs with UnRegiste in OnDestroy; InfoUpdate gets no lists before this call.
        msgCenter.Registe(this);
    }

    void OnValueChangeRandomPlayer()
    {
        UIManager.instance.ShowConnectingUI();

        // The panel moves to y -50 while waiting; the next InfoUpdate that changes mode calls
        // Reset, which moves it back to y -2 and hides the connecting UI.
        transform.localPosition = new Vector3(transform.localPosition.x, -50, transform.localPosition.z);

        mBtn_Invite.gameObject.SetActive(false);

        mBtn_RandomPlayer.gameObject.SetActive(false);
        mBtn_FBFriends.gameObject.SetActive(true);
        PlayerListManager.instance.GetPlayerList(0);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }


    /// <summary>
    /// Without a Facebook login, no list is requested; a Yes/No box (text 60) asks the user to log
    /// in instead.
    /// </summary>
    void OnValueChangeFB()
    {
        if (FacebookUnityPlugin.IsLogin())
        {
            UIManager.instance.ShowConnectingUI();
            transform.localPosition = new Vector3(transform.localPosition.x, -50, transform.localPosition.z);
            PlayerListManager.instance.GetFBPlayerList();

            mBtn_RandomPlayer.gameObject.SetActive(true);
            mBtn_FBFriends.gameObject.SetActive(false);
            mBtn_Invite.gameObject.SetActive(true);
        }
        else
        {
            MessageboxInfo messageboxinfo = new MessageboxInfo();
            messageboxinfo.mInfo = TextManager.GetInstance().GetText(60);
            messageboxinfo.mStyle = eStyle.YesNo;
            messageboxinfo.mType = eType.Login_Need_FB;

            MessageboxManager.instance.ShowMessagebox(messageboxinfo);

            PlayerListManager.instance.ResetPosPlayerList();
        }

        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    private void InitList()
    {
        for (int i = 0; i < mListGroup.Length; i++)
        {
            mListGroup[i].SetActive(false);
        }
    }

    private void RefreshPlayerList()
    {
        PlayerListManager.instance.GetPlayerList(1);
    }

    /// <summary>
    /// A starting mCurCount of 5 equals one page of five slots, matching the 5 in NextPage_Left.
    /// </summary>
    private void Reset()
    {
        mCurIndex = 0;
        mCurCount = 5;

        transform.localPosition = new Vector3(transform.localPosition.x, -2, transform.localPosition.z);
        
        UIManager.instance.HideConnectingUI();
    }

    private void OnDestroy()
    {
        msgCenter.UnRegiste(this);
    }

    private void OnClickInvite()
    {
        // This sound plays before the login check, so it plays even when nothing else happens.
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);

        if (FacebookUnityPlugin.IsLogin())
        {
            // The panel moves to y -40 while the non-VR dialog (text 179) is open; FB_2D_Invite
            // runs as that dialog's event.
            transform.localPosition = new Vector3(transform.localPosition.x, -40, transform.localPosition.z);
            MessageboxManager.instance.HideMessagebox();

            MessageboxInfo messageboxinfo = new MessageboxInfo();
            messageboxinfo.mInfo = TextManager.GetInstance().GetText(179);
            messageboxinfo.mStyle = eStyle.OK;
            messageboxinfo.mType = eType.FB_2D_UI_Dialog;
            messageboxinfo.mEvent = FB_2D_Invite;
            MessageboxManager.instance.ShowNonVRMessagebox(messageboxinfo);
        }
    }

    public void FB_2D_Invite()
    {
        MessageboxManager.instance.HideNonVRMessagebox();
        
        // Check if a Friend Finder component has been added to this object
        if (this.gameObject.GetComponent<FaceBookInteractive>() == null)
        {
            // The component is added once and reused on later invites.
            this.gameObject.AddComponent<FaceBookInteractive>();
        }
        
        var faceBookInteractive = this.gameObject.GetComponent<FaceBookInteractive>();
        faceBookInteractive.status = "Friend Selector called";
        faceBookInteractive.InviteFromPage = "Options";
        faceBookInteractive.CallAppRequestAsFriendSelector();
    }

    private void OnClickBack()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        BoardInfoManager.instance.ShowBoardInfo();
        gameObject.SetActive(false);
    }
}
