/*
 * Drives the board screen: it shows the account's name, wins and losses, pages a list of
 * ObjBoardItemInfo entries through the fixed row slots in mListGroup, and leads either to the
 * player list or back to the door screen. It registers with ObjMsgCenter in Start. It asks
 * BoardInfoManager for data on every enable and again after each refresh interval in Update, and
 * each reply arrives in InfoUpdate, which replaces mList and redraws the current page. Paging
 * state is two indexes, mCurIndex (first row shown) and mCurCount (one past the last row shown),
 * which UpdateBtn reads to choose the arrow buttons. The profile picture comes from FBFaceManager,
 * after a WWW download when DownloadFace returns true.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Screen_board_ui_handler : MonoBehaviour,IObserver
{

	public RawImage mPlayerImage;
	public Button mBtn_PlayeList;
	public Button mBtn_Back;
	public Text mTxt_None;
	public Text mTxt_Name;  
	public Text mTxt_Win;
	public Text mTxt_Lose;  
	public Button mBtn_Left;
	public Button mBtn_Right;
	public Animator mAnimator;
	public GameObject[]  mListGroup;

	/// <summary>
	/// Stays null until the first board-list message arrives; OnClickPlayList and the NextPage
	/// methods do nothing with it while it is null.
	/// </summary>
	private List<ObjBoardItemInfo> mList;
	
	private ObjMsgCenter msgCenter;
	private float mTimer;
	private bool mIsActive;
	/// <summary>
	/// With mCurIndex this brackets the visible rows, mCurIndex to mCurCount-1: with three slots
	/// and seven entries the pages run 0-3, 3-6 and 6-7.
	/// </summary>
	private int mCurCount;//当前总数
	private int mCurIndex;//从第几个开始显示
	/// <summary>
	/// Set while a slide is between its two clips; OnRight and OnLeft ignore input until the
	/// coroutine clears it.
	/// </summary>
	private bool mAniIsPlay;
	
	void Start () {

		// The header is filled once here; UpdateBordListView rewrites win and lose on every list
		// update.
		mTxt_Win.text = AccountService.Instance.Win.ToString();  
		mTxt_Lose.text = AccountService.Instance.Lose.ToString();  
		mTxt_None.text = TextManager.GetInstance().GetText(29);
		mTxt_Name.text = AccountService.Instance.Name;

		UI_Event ev = UI_Event.Get(mBtn_PlayeList);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mBtn_Back);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mBtn_Right);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mBtn_Left);
		ev.onEnter = OnMove;

		mBtn_PlayeList.onClick.AddListener(OnClickPlayList);
		mBtn_Back.onClick.AddListener(OnClickBack);
		// The arrow buttons turn the page directly, without the slide clips that OnRight and
		// OnLeft play.
		mBtn_Right.onClick.AddListener(NextPage_Right);
		mBtn_Left.onClick.AddListener(NextPage_Left);

		// mList is still null here, so this only hides every row and leaves mTxt_None as the scene
		// has it.
		InitList();

		// msgCenter is only set here, so OnDestroy unregisters only when Start has run.
		InitDatamodel();
		Debug.LogError("board111   "+FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()));
		if(FacebookUnityPlugin.IsLogin()) 
		{
			Debug.LogError("board   "+FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()));
			// A true result takes the download path in LoadImg; otherwise the icon is applied from
			// FBFaceManager at once.
			if(FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()))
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
		// The profile picture URL is read again after the download, so the cache key and the
		// lookup key are the same string. A failed download caches nothing.
		WWW www=new WWW(FacebookUnityPlugin.GetFace());
		yield return www;
		if(www.isDone && string.IsNullOrEmpty(www.error))
		{
			FBFaceManager.instance.CacheTheImage(FacebookUnityPlugin.GetFace(),www.texture);
			FBFaceManager.instance.UpdateFBIcon(mPlayerImage, FacebookUnityPlugin.GetFace());
		}
		www.Dispose();
	}

	private void OnMove (PointerEventData eventData, UI_Event ev)
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
	}
	
	void Update () 
	{
		// Counts only while the component is enabled; past the refresh constant it restarts at
		// zero and requests a list, whose reply comes back through InfoUpdate.
		mTimer += Time.deltaTime;
		if(mTimer > Constants.M_UI_DATA_BOARD_LIST_REFERSH)
		{
			mTimer = 0;
			BoardInfoManager.instance.GetBoardInfo();
		}
	}
	
	private void OnEnable()
	{	
		// Runs on every activation, so coming back to the screen always starts at the first page
		// and asks for data without waiting for the Update timer.
		mAniIsPlay = false;
		mIsActive = true;
		mCurIndex = 0;
		mCurCount = 3;
		if(FacebookUnityPlugin.IsLogin()) 
		{
			// Only the no-download case is handled on enable; the download path runs from Start.
			if(!FBFaceManager.instance.DownloadFace(FacebookUnityPlugin.GetFace()))
			{
				FBFaceManager.instance.UpdateFBIcon(mPlayerImage, FacebookUnityPlugin.GetFace());
			}
		}
		BoardInfoManager.instance.GetBoardInfo();
	}
	
	private void OnDisable()
	{
		mIsActive = false;
	}
	
	public void InfoUpdate(object data,string  msgName) 
	{
		// Other messages from the shared center are ignored; a board list hides the connecting
		// indicator and redraws from the current mCurIndex.
		if(msgName == BoardInfoManager.MEG_UPDATE_BOARD_LIST)
		{	
			UIManager.instance.HideConnectingUI();
			mList = data as List<ObjBoardItemInfo> ;
			UpdateBordListView();
		}
	}
	
	private void InitDatamodel()
	{ 		
		msgCenter = ObjMsgCenter.instance;
		msgCenter.Registe(this);       
	}
	
	private void OnDestroy()
	{
		if(msgCenter != null)
		{
			msgCenter.UnRegiste(this);
		}
	}
	
	/// <summary>
	/// Hides every row slot, then shows mTxt_None only when a loaded list is empty; with mList null
	/// the text is left untouched.
	/// </summary>
	private void  InitList()
	{
		for(int i=0; i<mListGroup.Length; i++)
		{
			mListGroup[i].SetActive(false);
		}

		if(mList != null) 
		{
			if(mList.Count>0)
			{
				mTxt_None.gameObject.SetActive(false);
			}
			else 
			{
				mTxt_None.gameObject.SetActive(true);
			}
		}

	}
	
	// 当前显示1-3
	void UpdateBordListView()
	{
		InitList();
		// A refresh that leaves nothing on the current page goes back to the first page.
		if(mCurIndex >= mList.Count)
		{
			mCurIndex = 0;
		}
		// Row i shows entry mCurIndex+i, and rows beyond the slots or the list end stay hidden. An
		// mCanPlay entry uses Item_yellow, otherwise Item_blue, with the other child hidden. With
		// mCurIndex 3, five entries and three slots, rows 0 and 1 show entries 3 and 4, and
		// mCurCount becomes 5.
		for(int i=0 ; i< mList.Count; i++)
		{
			if(mListGroup.Length>i && mCurIndex+i<mList.Count)
			{
				mListGroup[i].SetActive(true);
				if(mList[mCurIndex+i].mCanPlay)
				{

					Debug.LogError("=mCurIndex="+mCurIndex);
					mListGroup[i].transform.Find("Item_blue").gameObject.SetActive(false);
					mListGroup[i].transform.Find("Item_yellow").gameObject.SetActive(true);
					mListGroup[i].transform.Find("Item_yellow").GetComponent<UI_Board_Item>().InitItem(mList[mCurIndex+i]);					
				}
				else
				{	
					mListGroup[i].transform.Find("Item_yellow").gameObject.SetActive(false);
					mListGroup[i].transform.Find("Item_blue").gameObject.SetActive(true);
					mListGroup[i].transform.Find("Item_blue").GetComponent<UI_Board_Item>().InitItem(mList[mCurIndex+i]);
				}
			}
		}
		// The list may have grown or shrunk since the page was turned, so mCurCount is counted
		// again from the rows shown.
		mCurCount = Mathf.Clamp(mCurIndex + mListGroup.Length, 0, mList.Count);
		UpdateBtn();
	
		Debug.LogError("--UpdateBordListView-AccountService.Instance.Win---:"+AccountService.Instance.Win);
		Debug.LogError("-UpdateBordListView--AccountService.Instance.Lose---:"+AccountService.Instance.Lose);
		mTxt_Win.text = AccountService.Instance.Win.ToString();  
		mTxt_Lose.text = AccountService.Instance.Lose.ToString();  
	
	}

	private void StopAni()
	{
		StopCoroutine(Ani_Right());
		StopCoroutine(Ani_Left());
	}
	
	/// <summary>
	/// The first clip plays in OnRight; after 0.2 seconds the second clip starts and the rows are
	/// rebuilt, so the content changes between the two clips.
	/// </summary>
	IEnumerator Ani_Right()
	{
		yield return new WaitForSeconds(0.2f);
		mAnimator.Play("boardlistitem_right02", 0, 0.0f);
		NextPage_Right();
		mAniIsPlay = false;
	}
	
	IEnumerator Ani_Left()
	{
		yield return new WaitForSeconds(0.2f);
		mAnimator.Play("boardlistitem_left02", 0, 0.0f);
		NextPage_Left();
		mAniIsPlay = false;
	}
	
	
	/// <summary>
	/// Start wires mBtn_Right straight to NextPage_Right, so this animated path runs only when
	/// OnRight itself is called.
	/// </summary>
	public void OnRight()
	{
		if(mAniIsPlay) 
		{
			return;
		}
		mAniIsPlay = true;
		StopAni();
		mAnimator.Play("boardlistitem_right01", 0, 0.0f);
		StartCoroutine(Ani_Right());	
	}
	
	public void OnLeft()
	{
		if(mAniIsPlay)
		{
			return;
		}
		mAniIsPlay = true;
		StopAni();
		mAnimator.Play("boardlistitem_left01", 0, 0.0f);
		StartCoroutine(Ani_Left());	
	
	}
	
	private void  NextPage_Right()
	{
		if(mList != null) 
		{
			InitList();
			// current always equals mCurCount, so the next page starts right after the last row
			// shown. With seven entries, three slots and mCurCount 3, entries 3 to 5 show and
			// mCurCount ends at 6; pressed again, only entry 6 shows and it ends at 7.
			int current = mList.Count - (mList.Count - mCurCount); //计算从下一组显示时的起始位置
			mCurCount = current;
			mCurIndex = mCurCount;
			for(int i = 0;  i<(mList.Count -current); i++) 
			{
				if(i<mListGroup.Length)
				{
					mListGroup[i].SetActive(true);
					if(mList[mCurCount].mCanPlay) 
					{
						mListGroup[i].transform.Find("Item_blue").gameObject.SetActive(false);
						mListGroup[i].transform.Find("Item_yellow").gameObject.SetActive(true);
						mListGroup[i].transform.Find("Item_yellow").GetComponent<UI_Board_Item>().InitItem(mList[mCurCount]);					
					}
					else  
					{	
						mListGroup[i].transform.Find("Item_yellow").gameObject.SetActive(false);
						mListGroup[i].transform.Find("Item_blue").gameObject.SetActive(true);
						mListGroup[i].transform.Find("Item_blue").GetComponent<UI_Board_Item>().InitItem(mList[mCurCount]);
					}	
					// Advancing per filled row leaves mCurCount one past the last entry shown,
					// which UpdateBtn relies on.
					mCurCount++;
				}
			}
			
			UpdateBtn();
		}
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
	}

	private void  NextPage_Left()
	{
		if(mList != null) 
		{
			int currentCount = 0;
			// Active slots are counted before being hidden, since that count is how many rows the
			// current page had.
			for(int i=0; i<mListGroup.Length; i++)
			{
				if(mListGroup[i].gameObject.activeSelf)
				{
					currentCount++;
				}
				mListGroup[i].gameObject.SetActive(false);
			}

			// Steps back by the rows on screen plus three: from entry 6 alone (mCurCount 7, one
			// row active) this gives 3, and from a full page at 3 (mCurCount 6) it gives 0.
			mCurCount = mCurCount -currentCount -3; // 当前总数
			mCurIndex = mCurCount;
			// Unlike NextPage_Right, every slot is filled without checking the list end, so the
			// previous page is drawn with mListGroup.Length rows.
			for(int i = 0;  i<mListGroup.Length; i++) 
			{
				mListGroup[i].gameObject.SetActive(true);
				if(mList[mCurCount].mCanPlay) 
				{
					mListGroup[i].transform.Find("Item_blue").gameObject.SetActive(false);
					mListGroup[i].transform.Find("Item_yellow").gameObject.SetActive(true);
					mListGroup[i].transform.Find("Item_yellow").GetComponent<UI_Board_Item>().InitItem(mList[mCurCount]);					
				}
				else  
				{	
					mListGroup[i].transform.Find("Item_yellow").gameObject.SetActive(false);
					mListGroup[i].transform.Find("Item_blue").gameObject.SetActive(true);
					mListGroup[i].transform.Find("Item_blue").GetComponent<UI_Board_Item>().InitItem(mList[mCurCount]);
				}	
				mCurCount++;
			}
			
			UpdateBtn();
		}
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SWIPE);
	}

	/// <summary>
	/// Right shows while entries remain past mCurCount, and Left shows once mCurCount has passed
	/// the first page. With seven entries and three slots, mCurCount 3 gives only Right, 6 gives
	/// both, and 7 gives only Left.
	/// </summary>
	private void UpdateBtn()
	{
		mBtn_Right.gameObject.SetActive(false);
		mBtn_Left.gameObject.SetActive(false);
		if(mCurCount < mList.Count) 
		{
			mBtn_Right.gameObject.SetActive(true);
		}
		if(mCurCount - mListGroup.Length >0 ) // 减3 是减本页正在显示的3个
		{
			mBtn_Left.gameObject.SetActive(true);
		}
	}
	
	private void OnClickPlayList()
	{
		// Nothing happens until the first list has arrived.
		if (mList == null)
		{
			return;
		}
		
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		if(mList.Count <10) // 如果少于10个 现实玩家列表
		{
			PlayerListManager.instance.ShowPlayerList();
			gameObject.SetActive(false);

		}
		else  // 否则 显示排队信息
		{   
			// With ten or more entries the screen stays, an OK box of type Board shows text 30,
			// and BoardInfoManager.HideBoardInfo is called.
			MessageboxInfo info  = new MessageboxInfo();
			info.mTitle = string.Empty;
			info.mInfo = TextManager.GetInstance().GetText(30);
			info.mStyle = eStyle.OK;
			info.mType = eType.Board;
			MessageboxManager.instance.ShowMessagebox(info);
			BoardInfoManager.instance.HideBoardInfo();
		}
	}
	
	private void OnClickBack()
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
		// Leaving goes through the Screen_door_ui_handler on an ancestor, which is set to
		// GameMode.None.
		transform.GetComponentInParent<Screen_door_ui_handler>().SetActiveMode(GameHubData.GameMode.None);
	}
}
