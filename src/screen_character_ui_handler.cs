/*
 * Runs the character-selection screen: on enable it reloads the saved player and skin from
 * GameDataManager, fills the row of item buttons in mList with one entry per player or one per
 * skin of the current player, and spawns a 3D preview of the chosen pair under this transform. The
 * fields mCurrent_Id, mCurrent_Skinid, mSkin and mType are shared by all handlers; they decide
 * which buttons show and what Buy, Select and Home do. Buying opens a message box whose Yes path,
 * OnMessageYes, spends coins and unlocks. Home leaves for the hub from the character list, or
 * returns to the character list from the skin list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Screen_character_ui_handler: MonoBehaviour
{
	/// <summary>
	/// Used to reach mMainSkin and mMainHub when this screen hands over to another screen.
	/// </summary>
	public UI_Controller mRoot;
	
	/// <summary>
	/// 按钮
	/// </summary>
	public Button mBtn_Skin_Character;
	public Button mBtn_Buy_Character;
	public Button mBtn_Select_Character;
	/// <summary>
	/// Price panel, shown only for a locked character whose unlock level has already been reached.
	/// </summary>
	public GameObject mCurrent_Character_price;
	public Text mCurrent_Character_text;
	public Button mBtn_Home;
	public Text mName;
    public Text mDesc;
	public Text mCoin;

    /// <summary>
    /// 界面数据
    /// </summary>
	public List<GameObject> mList = new List<GameObject>();                                     // 大按钮列表
    /// <summary>
    /// Key is the 1-based player id in character mode or the 1-based skin id in skin mode, and the
    /// value is the item on mList[key - 1].
    /// </summary>
    private Dictionary<int, UI_Player_Item> mPlayerData = new Dictionary<int, UI_Player_Item>();// 大按钮数据字典

    /// <summary>
    /// Preview model instance; every InitCharacter destroys it and creates a new one.
    /// </summary>
    private GameObject mPlayer;
	/// <summary>
	/// Both ids are 1-based; the defaults are overwritten by OnBackCharacter before first use.
	/// </summary>
	private int mCurrent_Id = 1;
	private int mCurrent_Skinid = 1;
	/// <summary>
	/// Table row for the current player and skin; price, name and description are read from it.
	/// </summary>
	private TablePlayerSkinlnfo.SkinInfo mSkin;
	/// <summary>
	/// Holds the running voice coroutine so the next InitCharacter can stop it.
	/// </summary>
	private IEnumerator mVoice;
	/// <summary>
	/// Tells whether mList currently lists characters or skins of one character.
	/// </summary>
	private GameHubData.ObjectType mType;

	void Start()
	{
		// Listeners are added once in Start, while the data they use is refreshed on every enable.
		mBtn_Buy_Character.onClick.AddListener(OnClick_Buy);
		mBtn_Select_Character.onClick.AddListener(OnClick_Select);
		mBtn_Skin_Character.onClick.AddListener(OnClick_Skin);
		mBtn_Home.onClick.AddListener(OnClick_Home);
	}

	/// <summary>
	/// Puts the screen back into character mode with the saved selection; called on enable and by
	/// Home from skin mode.
	/// </summary>
	public void OnBackCharacter()
	{
		mType = GameHubData.ObjectType.Character;
        if(mPlayerData != null)
            mPlayerData.Clear();
		mCurrent_Id = (int)GameDataManager.instance.CurrentPlayerId;
		mCurrent_Skinid = GameDataManager.instance.CurrentPlayerSkinId;
		UpdateCharacterUI(false);
	}

	/// <summary>
	/// Only visible items are touched. When isClick is true every item's mSelect highlight is
	/// cleared first. Then mSelect_Text marks the entry in use: in character mode the item whose ID
	/// is the saved player, in skin mode the item whose ID and SkinID both match the saved pair.
	/// Example: saved player 2 with skin 3, listing skins of player 2, only the item with SkinID 3
	/// shows it; listing skins of player 1, none does.
	/// </summary>
	public void UpdateUIEffctList(bool isClick)
	{
		for (int i=0;i<mList.Count;i++)
		{
			if(mList[i].activeSelf)
			{
                if (isClick)
                {
                    mList[i].GetComponent<UI_Player_Item>().mSelect.gameObject.SetActive(false);
                }

                if (mType == GameHubData.ObjectType.Character)
				{
                    if (mList[i].GetComponent<UI_Player_Item>().ID != (int)GameDataManager.instance.CurrentPlayerId)
                    {
                        mList[i].GetComponent<UI_Player_Item>().mSelect_Text.gameObject.SetActive(false);
                    }
                    else
				    {
                        mList[i].GetComponent<UI_Player_Item>().mSelect_Text.gameObject.SetActive(true);
                    }
				}
				else if (mType == GameHubData.ObjectType.Skin)
				{
                    if (mList[i].GetComponent<UI_Player_Item>().ID == (int)GameDataManager.instance.CurrentPlayerId)
                    {
                        if(mList[i].GetComponent<UI_Player_Item>().SkinID != GameDataManager.instance.CurrentPlayerSkinId)
                        {
                            // 非使用皮肤
                            mList[i].GetComponent<UI_Player_Item>().mSelect_Text.gameObject.SetActive(false);
                        }
                        else
                        {
                            // 选择使用皮肤
                            mList[i].GetComponent<UI_Player_Item>().mSelect_Text.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        mList[i].GetComponent<UI_Player_Item>().mSelect_Text.gameObject.SetActive(false);
                    }
				}
			}
		}
	}

	/// <summary>
	/// Replaces the preview: the old model is hidden and destroyed before the new prefab, named
	/// after the skin's object name plus "_UI", is created.
	/// </summary>
	public void InitCharacter(int playerId, int skinId)
	{
		if (mPlayer != null)
		{
			mPlayer.SetActive(false);
			Object.DestroyImmediate(mPlayer.gameObject);
		}
		
		// The voice line still waiting for the previous model is stopped, so quick browsing plays
		// only the last character's.
		if (mVoice != null)
			StopCoroutine(mVoice);
		
		mCurrent_Id = playerId;
		mCurrent_Skinid = skinId;
        mSkin = ClientTableDataManager.Instance.GetSkinInfo(mCurrent_Id, mCurrent_Skinid);
		mPlayer = ResourceManager.Instance.GetUIInstanceByName(mSkin.mObjName + "_UI");
		mPlayer.transform.SetParent(transform);
		// Fixed offset inside this screen where the preview stands.
		mPlayer.transform.localPosition = new Vector3 (0.6f, 3f, 6.6f);
        Texture boderTexture = ResourceManager.Instance.GetSkinTextureById(mCurrent_Id, mCurrent_Skinid);

        // Each of the four known players gets the same steps: idle animation on the body and board
        // children if present, the skin texture on its own body mesh, and its own voice line. Any
        // other id gets none of these.
        if (mCurrent_Id == (int)PlayerEnum.Bruno)
        {
            // Bruno
            if(mPlayer.transform.Find("boby") != null)
            {
                mPlayer.transform.Find("boby").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }

            if (mPlayer.transform.Find("Huaban") != null)
            {
                mPlayer.transform.Find("Huaban").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }
            
            mPlayer.transform.Find("boby/Bruno").GetComponent<SkinnedMeshRenderer>().material.mainTexture = boderTexture;

            // 播放声音
            StartCoroutine(mVoice = PlaySound());
		}
		else if (mCurrent_Id == (int)PlayerEnum.Cute_Girl)
		{
            // CuteGirl
            if (mPlayer.transform.Find("boby") != null)
            {
                mPlayer.transform.Find("boby").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }

            if (mPlayer.transform.Find("Huaban") != null)
            {
                mPlayer.transform.Find("Huaban").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }
            
            mPlayer.transform.Find("boby/Cute_girl").GetComponent<SkinnedMeshRenderer>().material.mainTexture = boderTexture;
		
            // 播放声音
            StartCoroutine(mVoice = PlaySoundGirl());
		}
		else if (mCurrent_Id == (int)PlayerEnum.Robot)
		{
            // Robot
            if (mPlayer.transform.Find("boby") != null)
            {
                mPlayer.transform.Find("boby").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }
            
            if (mPlayer.transform.Find("Huaban") != null)
            {
                mPlayer.transform.Find("Huaban").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }
            
            mPlayer.transform.Find("boby/Robot").GetComponent<SkinnedMeshRenderer>().material.mainTexture = boderTexture;
			
            // 播放声音
            StartCoroutine(mVoice = PlaySoundRobot());
		}
		else if (mCurrent_Id == (int)PlayerEnum.Panda)
		{
            // Panda
            if (mPlayer.transform.Find("boby") != null)
            {
                mPlayer.transform.Find("boby").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }
            
            if (mPlayer.transform.Find("Huaban") != null)
            {
                mPlayer.transform.Find("Huaban").GetComponent<PlayerAnima_UI>().PlayIdle2();
            }
            
            mPlayer.transform.Find("boby/Panda").GetComponent<SkinnedMeshRenderer>().material.mainTexture = boderTexture;

            // 播放声音
            StartCoroutine(mVoice = PlaySoundPanda());
		}

        // Cute_Girl faces 172 degrees and every other player 180; Panda is scaled to 3 and every
        // other player to 3.5.
        if (mCurrent_Id == (int)PlayerEnum.Cute_Girl)
        {
            mPlayer.transform.localEulerAngles = new Vector3(0, 172, 0);
        }
        else
        {
            mPlayer.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (mCurrent_Id == (int)PlayerEnum.Panda)
        {
            mPlayer.transform.localScale = new Vector3(3f, 3f, 3f);
        }
        else
        {
            mPlayer.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        }
        // Bruno and Cute_Girl take the board texture of the single-equip id, other players that of
        // the double-equip id; each model names its board meshes differently.
        if (mCurrent_Id == (int)PlayerEnum.Cute_Girl || mCurrent_Id == (int)PlayerEnum.Bruno)
        {
            Texture ski = ResourceManager.Instance.GetSkiTextureById(GameDataManager.instance.CurrentSingleEquipId);
            if (mCurrent_Id == (int)PlayerEnum.Bruno)
            {
                mPlayer.transform.Find("Huaban/Skiboard-boy").GetComponent<MeshRenderer>().material.mainTexture = ski;
            }
            else if (mCurrent_Id == (int)PlayerEnum.Cute_Girl)
            {
                mPlayer.transform.Find("Huaban/Skiboard-girl").GetComponent<MeshRenderer>().material.mainTexture = ski;
            }
        }
        else
        {
		    Texture ski = ResourceManager.Instance.GetSkiTextureById(GameDataManager.instance.CurrentDoubleEquipId);
		    if(mCurrent_Id == (int)PlayerEnum.Robot)
		    {
                mPlayer.transform.Find("Huaban/Robot01").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
                mPlayer.transform.Find("Huaban/snowboards_001").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
		    }
		    if(mCurrent_Id == (int)PlayerEnum.Panda)
		    {
                mPlayer.transform.Find("Huaban/snowboards_text_001").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
                mPlayer.transform.Find("Huaban/snowboards_text_002").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
		    }
        }

		mName.text = TextManager.GetInstance().GetText(mSkin.mPlayerName);
		
		// A character whose skin costs 0 is unlocked, with that skin, the first time it is shown,
		// so the lock checks below treat it as owned.
		if(mSkin.mPrice == 0)
		{
			if(!CacheData.Instance.PlayerInfo.mUnlockCharList.Contains(mCurrent_Id))
			{
				CacheData.Instance.UnLockChar(mCurrent_Id);
				CacheData.Instance.UnLockCharSkin(mCurrent_Id, mCurrent_Skinid);
			}
		}

        // Buttons are laid out only in character mode. Unlocked: description, no Buy, Select
        // hidden if already in use, Skin shown. Locked with the level reached: description, Buy
        // and price. Locked below the level: text 90 formatted with the unlock level, and all
        // three buttons hidden.
        if (mType == GameHubData.ObjectType.Character)
        {
            mCurrent_Character_price.SetActive(false);
			if(CacheData.Instance.PlayerInfo.mUnlockCharList.Contains(mCurrent_Id))
			{
                mDesc.text = TextManager.GetInstance().GetText(mSkin.mSkinDesc);
				mBtn_Buy_Character.gameObject.SetActive(false);
				if(mCurrent_Id == (int)GameDataManager.instance.CurrentPlayerId)
				{
					mBtn_Select_Character.gameObject.SetActive(false);
				}
				else
				{
					mBtn_Select_Character.gameObject.SetActive(true);
				}
				mBtn_Skin_Character.gameObject.SetActive(true);

			}
			else
			{
				TablePlayer.ObjPlayerConfigInfo info = ClientTableDataManager.Instance.GetPlayerConfigInfoById(mCurrent_Id);
				if(info != null)
				{
					if(info.mUnlockLevel <= CacheData.Instance.PlayerInfo.mUnLockLevMax)
					{
                        mDesc.text = TextManager.GetInstance().GetText(mSkin.mSkinDesc);
						mBtn_Buy_Character.gameObject.SetActive(true);
						mBtn_Select_Character.gameObject.SetActive(false);
						mBtn_Skin_Character.gameObject.SetActive(false);
						mCurrent_Character_price.SetActive(true);
                        mCurrent_Character_text.text = mSkin.mPrice.ToString();
					}
					else
					{
                        mDesc.text = StringFormatter.Format(TextManager.GetInstance().GetText(90), info.mUnlockLevel);
						mBtn_Buy_Character.gameObject.SetActive(false);
						mBtn_Select_Character.gameObject.SetActive(false);
						mBtn_Skin_Character.gameObject.SetActive(false);
					}
				}
			}
        }
    }

	/// <summary>
	/// The four voice coroutines differ only in the sound id; each waits 0.5 seconds, then plays.
	/// </summary>
	private IEnumerator PlaySound()
	{
		yield return new WaitForSeconds(0.5f);
		SoundController.mSoundEffect.Play(SoundID.CHARACTER_02_SELECT);
	}
	
	private IEnumerator PlaySoundGirl()
	{
		yield return new  WaitForSeconds(0.5f);
		SoundController.mSoundEffect.Play(SoundID.CHARACTER_01_SELECT);
	}
	
	private IEnumerator PlaySoundRobot()
	{
		yield return new  WaitForSeconds(0.5f);
		SoundController.mSoundEffect.Play(SoundID.CHARACTER_03_SELECT);
	}
	
	private IEnumerator PlaySoundPanda()
	{
		yield return new  WaitForSeconds(0.5f);
		SoundController.mSoundEffect.Play(SoundID.CHARACTER_04_SELECT);
	}

    /// <summary>
    /// Clears highlights, hides every item and empties mPlayerData before refilling, then always
    /// ends by rebuilding the preview unless the skin table is missing.
    /// </summary>
    private void UpdateCharacterUI(bool isSkin)
	{
		UpdateUIEffctList(true);
        mSkin = ClientTableDataManager.Instance.GetSkinInfo(mCurrent_Id, mCurrent_Skinid);
		for(int i=0;i<mList.Count;i++)
		{
			mList[i].SetActive(false);
		}
        if (mPlayerData != null)
        {
            mPlayerData.Clear();
        }
		if(!isSkin)
		{
			mType = GameHubData.ObjectType.Character;
			// The player table is loaded on first use.
			if(ClientTableDataManager.Instance.mTablePlayer == null)
			{
				ClientTableDataManager.Instance.InitPlayerConfigInfo();
			}
            int playerLen = ClientTableDataManager.Instance.mTablePlayer.mDicData.Count;
            // Item i stands for player i + 1. The current player gets its current skin and the
            // selected flag; others get skin 1 and are locked when their unlock level exceeds
            // mUnLockLevMax. Example: max level 3, unlock level 5, isLock is true.
            for (int i = 0; i < playerLen; i++)
			{
                mList[i].SetActive(true);

                if (mCurrent_Id == (i + 1))
                {
                    mList[i].GetComponent<UI_Player_Item>().Init(this, (i + 1), mSkin.mSkinId, true, false);
                }
                else
                {
                    bool isLock = false;
                    TablePlayer.ObjPlayerConfigInfo info = ClientTableDataManager.Instance.GetPlayerConfigInfoById(i + 1);
                    if (info != null && info.mUnlockLevel > CacheData.Instance.PlayerInfo.mUnLockLevMax)
                    {
                        isLock = true;
                    }
                    mList[i].GetComponent<UI_Player_Item>().Init(this, (i + 1), 1, false, isLock);
                }
                if(!mPlayerData.ContainsKey(i+1))
                    mPlayerData.Add(i+1, mList[i].GetComponent<UI_Player_Item>());
            }
        }
        else
		{
			mType = GameHubData.ObjectType.Skin;
			Dictionary<int, TablePlayerSkinlnfo.SkinInfo> tSkinData = ClientTableDataManager.Instance.GetSkinInfoDic(mCurrent_Id);
			if(tSkinData == null)
			{
				// Returning here leaves all items hidden and the previous preview in place.
				return;
			}
            for (int i = 0; i < tSkinData.Count; i++)
			{
                mList[i].SetActive(true);

                // Item i stands for skin i + 1 of the current player; only the current skin gets
                // the selected flag, and none is locked.
                if (mCurrent_Skinid == (i + 1))
                {
                    mList[i].GetComponent<UI_Player_Item>().Init(this, mCurrent_Id, (i + 1), true, false);
                }
                else
                {
                    mList[i].GetComponent<UI_Player_Item>().Init(this, mCurrent_Id, (i + 1), false, false);
                }
                if (!mPlayerData.ContainsKey(i + 1))
                    mPlayerData.Add(i + 1, mList[i].GetComponent<UI_Player_Item>());
			}
		}
		
		InitCharacter(mCurrent_Id, mCurrent_Skinid);
	}
	
	void OnEnable()
	{
		OnBackCharacter();	

        // Coin text is refreshed on each enable, after the selection reset.
        mCoin.text = CacheData.Instance.PlayerInfo.mCoinValue.ToString();
    }

	// 购买角色
	private void OnClick_Buy()
	{
        // 隐藏角色选择
        UIManager.instance.HideCharUI();

        // 显示购买提示框
        if (CacheData.Instance.PlayerInfo.mCoinValue >= mSkin.mPrice)
        {
            // Enough coins gives a Yes/No box showing the price, with OnMessageYes as its Yes
            // handler; mId carries the price as text.
            MessageboxInfo info = new MessageboxInfo();
            info.mId = mSkin.mPrice.ToString();
            info.mInfo = StringFormatter.Format(TextManager.GetInstance().GetText(22), mSkin.mPrice);
            info.mType = eType.Character;
            info.mStyle = eStyle.YesNo;
            info.mEvent = OnMessageYes;
            MessageboxManager.instance.ShowMessagebox(info);
        }
        else
        {
            // Too few coins gives an OK box with no handler.
            MessageboxInfo info = new MessageboxInfo();
            info.mInfo = TextManager.GetInstance().GetText(25);
            info.mType = eType.Character;
            info.mStyle = eStyle.OK;
            MessageboxManager.instance.ShowMessagebox(info);
        }
    }

	public void OnMessageYes()
	{
        // Coins are spent only if the balance still covers the price when Yes is pressed.
        if (CacheData.Instance.PlayerInfo.mCoinValue >= mSkin.mPrice)
        {
            CacheData.Instance.UseCoin(mSkin.mPrice);
            mCoin.text = CacheData.Instance.PlayerInfo.mCoinValue.ToString();
        }
		
		if(mType == GameHubData.ObjectType.Character)
        {
			mBtn_Buy_Character.gameObject.SetActive(false);
			mBtn_Select_Character.gameObject.SetActive(true);
			mBtn_Skin_Character.gameObject.SetActive(true);
            mCurrent_Character_price.SetActive(false);
		}

		CacheData.Instance.UnLockChar(mCurrent_Id);
		CacheData.Instance.UnLockCharSkin(mCurrent_Id, mCurrent_Skinid);

		// The character's item sits at mList[id - 1]; the bound check skips ids past the list end.
		if(mCurrent_Id <= mList.Count)
		{
			mList[mCurrent_Id-1].GetComponent<UI_Player_Item>().mLock.SetActive(false);
		}
	}

	// 进入换装界面
	private void OnClick_Skin()
	{
		// Hands the current pair to the skin screen, then destroys the preview and disables this
		// screen, so the next OnEnable rebuilds everything.
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		mRoot.mMainSkin.gameObject.SetActive(true);
		mRoot.mMainSkin.GetComponent<Screen_skin_ui_handler>().InitID(mCurrent_Id, mCurrent_Skinid);
		if(mPlayer != null)
		{
			Object.DestroyImmediate(mPlayer.gameObject);
		}
		
		gameObject.SetActive(false);
	}

	// 选择角色
	private void OnClick_Select()
	{		
		// Stores the shown pair as the player's choice, which UpdateUIEffctList and later screens
		// read.
		GameDataManager.instance.CurrentPlayerId = (PlayerEnum)mCurrent_Id;
		GameDataManager.instance.CurrentPlayerSkinId = mCurrent_Skinid;

        if(mPlayerData == null)
            return;
		// Only Cute_Girl with skin 1 replays the idle animation on selection.
		if (mCurrent_Id == (int)PlayerEnum.Cute_Girl && mCurrent_Skinid == 1) {
			if(mPlayer.transform.Find("boby") != null)
			{
				mPlayer.transform.Find("boby").GetComponent<PlayerAnima_UI>().PlayIdle2();
			}

			if(mPlayer.transform.Find("Huaban") != null)
			{
				mPlayer.transform.Find("Huaban").GetComponent<PlayerAnima_UI>().PlayIdle2();
			}
		}
		// false keeps the click highlight and just moves the in-use marker.
		UpdateUIEffctList(false);

		mBtn_Select_Character.gameObject.SetActive(false);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}
	
	// 购买皮肤
	private void OnClick_BuySkin()
	{
    }
	
	/// <summary>
	/// The preview is removed first; Destroy here takes effect at the end of the frame.
	/// </summary>
	public void OnClick_Home()
	{
		if(mPlayer != null)
		{
			Destroy(mPlayer.gameObject);
		}
		
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
		
		if(mType == GameHubData.ObjectType.Character)
		{
			gameObject.SetActive(false);
			mRoot.mMainHub.SetActive(true);
		}
        else if (mType == GameHubData.ObjectType.Skin)
        {
            // From the skin list, Home rebuilds the character list instead of leaving.
            OnBackCharacter();
        }
    }
}
