/*
 * Drives the equipment screen, where the player browses single and double boards, compares their
 * stats with the equipped board, buys them with coins and picks one to equip. OnEnable always
 * opens on the single type, refreshes the list highlights and calls InitEquip. InitEquip loads the
 * table row into mEquipInfo, shows the board model, fills the stat bars through UpdateData and
 * chooses which of the Buy or Select buttons to show. The item list, the switch buttons and the
 * buy dialog all end in InitEquip, so it must run after mCurrentEquip and mCurrentEquipType are
 * set. Bought and equipped ids are written back to CacheData and GameDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Screen_equip_ui_handler : MonoBehaviour
{
	public UI_Controller mRoot;

	public Button mBtn_Switch_Double;
	public Button mBtn_Switch_Single;
	public Button mBtn_Select;
	public Button mBtn_Buy;
	public Button mBtn_Home;

	public Text mText_Coin;
	public Text mText_Name;
	public Text mText_CurrentEquipCoin;

	public GameObject mCurrentCoin;

	/// <summary>
	/// Lists for the two board types: mScrollRect holds single boards and mScrollRect_Robot holds
	/// double boards, and only one is active at a time.
	/// </summary>
	public UI_ScrollRect mScrollRect;
	public UI_ScrollRect mScrollRect_Robot;

	/// <summary>
	/// The three slider sets per stat are looked up by child name in InitData, not assigned in the
	/// Inspector, so they are null until OnEnable has run.
	/// </summary>
	Slider mAdd_MoveSpeed;
	Slider mDec_MoveSpeed;
	Slider mNormal_MoveSpeed;

	Slider mAdd_RotateSpeed;
	Slider mDec_RotateSpeed;
	Slider mNormal_RotateSpeed;

	Slider mAdd_Balance;
	Slider mDec_Balance;
	Slider mNormal_Balance;

	public GameObject mMoveSpeed;
	public GameObject mRotateSpeed;
	public GameObject mBalance;

	public Text mUnlockTxt;
	public Animator mSwitch;

	/// <summary>
	/// Board model shown on the screen. It is created only when null, so it has to be destroyed
	/// before a type switch or on leaving, or the old model stays.
	/// </summary>
	GameObject mEquip;

	/// <summary>
	/// Last board shown for each type. InitEquip overwrites them, so before the first InitEquip
	/// they hold 1.
	/// </summary>
	int mClickID_Single = 1;
	int mClickID_Double = 1;

	int mCurrentSingleEquip;
	int mCurrentDoubleEquip;
	/// <summary>
	/// Board now being shown, which is either the single or the double id depending on
	/// mCurrentEquipType.
	/// </summary>
	int mCurrentEquip;
	int mCurrentEquipType;

	/// <summary>
	/// Table row for mCurrentEquip, set by InitEquip and read later by UpdateData, OnClick_Buy and
	/// OnMessageYes.
	/// </summary>
	private TableEquiplnfo.EquipInfo mEquipInfo;

	public int ClickID_Single
	{
		get{ return mClickID_Single;}
		set { mClickID_Single = value;}
	}///< Click id information

	public int ClickID_Double
	{
		get{ return mClickID_Double;}
		set { mClickID_Double = value;}
	}///< Click id information

		/// <summary>
		/// List items per equip type. This class only reads the lists. Entries may be destroyed
		/// Unity objects, so each loop tests them before use.
		/// </summary>
		Dictionary<int,List<UI_Equip_Item>> mEquipData = new Dictionary<int, List<UI_Equip_Item>>();///< Equip data information

	public Dictionary<int,List<UI_Equip_Item>> EquipData
	{
		get{return mEquipData;}
		set{mEquipData = value;}
	}///< Equip data information

	public int EquipType
	{
		get{ return mCurrentEquipType;}
		set {mCurrentEquipType = value;}
	}///< Equip type 1 for single 2 for double

	void Awake()
	{
		// Awake runs before OnEnable, so the equipment table is loaded before InitEquip needs it.
		// OnEnable checks it again.
		if(ClientTableDataManager.Instance.mTableEquipInfo == null)
		{
			ClientTableDataManager.Instance.InitEquip();
		}
	}///< Awake this object

	void OnEnable()
	{
		// The sliders must be found before InitEquip calls UpdateData, which switches them on and
		// off.
		InitData();
		mUnlockTxt.gameObject.SetActive(false);
		//选择界面自动加载现有货币
		mText_Coin.text = CacheData.Instance.PlayerInfo.mCoinValue.ToString();

		// The screen always opens on single boards, so the if below always takes its first branch
		// here.
		mCurrentEquipType = ClientTable.Eequipment.Skates;
		mCurrentSingleEquip = GameDataManager.instance.CurrentSingleEquipId;
		mCurrentDoubleEquip = GameDataManager.instance.CurrentDoubleEquipId;
		if(ClientTableDataManager.Instance.mTableEquipInfo == null)
		{
			ClientTableDataManager.Instance.InitEquip();
		}
		//single
		if(mCurrentEquipType == ClientTable.Eequipment.Skates)
		{
			mCurrentEquip = mCurrentSingleEquip;
			mScrollRect.gameObject.SetActive(true);
			mScrollRect_Robot.gameObject.SetActive(false);

			mBtn_Switch_Double.gameObject.SetActive(true);
			mBtn_Switch_Single.gameObject.SetActive(false);
		}
		else//double
		{
			mCurrentEquip = mCurrentDoubleEquip;
			mScrollRect.gameObject.SetActive(false);
			mScrollRect_Robot.gameObject.SetActive(true);

			mBtn_Switch_Double.gameObject.SetActive(false);
			mBtn_Switch_Single.gameObject.SetActive(true);
		}

		// Highlights must be updated before InitEquip. InitEquip then sets mClickID_Single to the
		// current board.
		UpdateItem();
		InitEquip();
	}///< Raises the enable event

	void UpdateItem()
	{
		// Marks only the item whose ID matches mCurrentEquip, showing both its select frame and
		// its select text. Every other item of the type has both hidden. If the type has no list,
		// nothing changes.
		if (EquipData != null && EquipData.Count > 0 && mEquipData.ContainsKey(mCurrentEquipType))
		{
			for (int i = 0; i < mEquipData[mCurrentEquipType].Count; i++) 
			{
				// The implicit Unity bool check skips null or destroyed items.
				if (mEquipData [mCurrentEquipType] [i]) 
				{
					if (mEquipData [mCurrentEquipType] [i].ID == mCurrentEquip) 
					{
						mEquipData [mCurrentEquipType] [i].mSelect_Text.gameObject.SetActive (true);
						mEquipData [mCurrentEquipType] [i].mSelect.gameObject.SetActive (true);
					} 
					else 
					{
						mEquipData [mCurrentEquipType] [i].mSelect_Text.gameObject.SetActive (false);
						mEquipData [mCurrentEquipType] [i].mSelect.gameObject.SetActive (false);
					}
				} 
			}
		}
	}///< Updates the item

	void InitData()
	{
		// Each stat group needs children named exactly Slider_green, Slider_red and Slider. If one
		// is missing, Find returns null and GetComponent throws.
		mAdd_MoveSpeed = mMoveSpeed.transform.Find ("Slider_green").GetComponent<Slider> ();
		mDec_MoveSpeed = mMoveSpeed.transform.Find ("Slider_red").GetComponent<Slider> ();
		mNormal_MoveSpeed = mMoveSpeed.transform.Find ("Slider").GetComponent<Slider> ();

		mAdd_RotateSpeed = mRotateSpeed.transform.Find ("Slider_green").GetComponent<Slider> ();
		mDec_RotateSpeed = mRotateSpeed.transform.Find ("Slider_red").GetComponent<Slider> ();
		mNormal_RotateSpeed = mRotateSpeed.transform.Find ("Slider").GetComponent<Slider> ();

		mAdd_Balance = mBalance.transform.Find ("Slider_green").GetComponent<Slider> ();
		mDec_Balance = mBalance.transform.Find ("Slider_red").GetComponent<Slider> ();
		mNormal_Balance = mBalance.transform.Find ("Slider").GetComponent<Slider> ();
	}///< Inits the data

	/// <summary>
	/// Start runs once, while OnEnable runs every time the screen is shown, so the listeners here
	/// are added only once.
	/// </summary>
	void Start()
	{
		//add event
		mBtn_Buy.onClick.AddListener (OnClick_Buy);
		mBtn_Home.onClick.AddListener (OnClick_Home);
		mBtn_Select.onClick.AddListener (OnClick_Select);
		mBtn_Switch_Double.onClick.AddListener (OnClick_Switch_Double);
		mBtn_Switch_Single.onClick.AddListener (OnClick_Switch_Single);

		UI_Event ev;
		ev=UI_Event.Get(mBtn_Buy);
		ev.onEnter = OnMove;

		ev=UI_Event.Get(mBtn_Home);
		ev.onEnter = OnMove;

		ev=UI_Event.Get(mBtn_Select);
		ev.onEnter = OnMove;

		ev=UI_Event.Get(mBtn_Switch_Single);
		ev.onEnter = OnMove;

		ev=UI_Event.Get(mBtn_Switch_Double);
		ev.onEnter = OnMove;
	}///< Start this instance

	/// <summary>
	/// 鼠标移动进入按钮
	/// </summary>
	void OnMove(UnityEngine.EventSystems.PointerEventData eventData,UI_Event ev)
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
	}///< Raises the move event

	public void InitEquip()
	{
		// Shown state comes from one of three cases. A board that is free and within the unlock
		// level is unlocked automatically. A board within the level but with a price shows the
		// price and Buy unless it is already owned. A board above the unlock level shows its price
		// and the level text, with neither button. Select appears only for an owned board that is
		// not already equipped for its type.
		mEquipInfo = ClientTableDataManager.Instance.GetEquipInfo (mCurrentEquip);
		mUnlockTxt.gameObject.SetActive (false);
		mCurrentCoin.SetActive (false);

		UpdateData (mCurrentEquip);

		//更新插槽滑雪板模型
		if (mEquip == null) 
		{
			mEquip = ResourceManager.Instance.GetUIInstanceByName(mEquipInfo.mEquipObj+"_UI");
			mEquip.transform.SetParent (transform);
			mEquip.transform.localPosition = new Vector3 (-2.14f, 7.5f, 8f);
			mEquip.transform.localEulerAngles = new Vector3 (68f, 90f, -90f);
			mEquip.transform.localScale = new Vector3 (4f, 4f, 4f);
		}

		Texture mSikiTyexture = ResourceManager.Instance.GetSkiTextureById(mCurrentEquip);

		// Single boards texture the plain renderer and double boards the skinned renderer of the
		// same SkiAnima. The board id is also stored as the last one clicked for that type.
		if (mCurrentEquipType == ClientTable.Eequipment.Skates)
		{
			mEquip.GetComponent<SkiAnima> ().mRenderer.material.mainTexture = mSikiTyexture;
			mClickID_Single = mCurrentEquip;
		} 
		else 
		{
			mEquip.GetComponent<SkiAnima> ().mSkinRenderer.material.mainTexture = mSikiTyexture;
			mClickID_Double = mCurrentEquip;
		}

		//更新滑雪板名
		mText_Name.text = TextManager.GetInstance().GetText(mEquipInfo.mEquipName);

		// Example: mUnlockCoin 0 and mUnlockLevel 3 with unlock level 5 takes this branch. If
		// mUnlockLevel were 6, the last branch would run whatever the price.
		if(mEquipInfo.mUnlockCoin == 0 && mEquipInfo.mUnlockLevel <= CacheData.Instance.GetUnLockLev())
		{
			//存储已解锁的大小雪板
			if(!CacheData.Instance.PlayerInfo.mUnlockEquipList.ContainsKey(mEquipInfo.mEquipType) || 
				!CacheData.Instance.PlayerInfo.mUnlockEquipList[mEquipInfo.mEquipType].Contains(mEquipInfo.mEquipId))
			{
				CacheData.Instance.UnlockEquip(mEquipInfo.mEquipType,mEquipInfo.mEquipId);
			}
			mBtn_Buy.gameObject.SetActive(false);
			// && binds tighter than ||, so this reads as (single and equipped single) or (double
			// and equipped double). An equipped board hides Select.
			if(mEquipInfo.mEquipType == ClientTable.Eequipment.Skates && mCurrentEquip == GameDataManager.instance.CurrentSingleEquipId || 
				mEquipInfo.mEquipType == ClientTable.Eequipment.SkateboardEquipment && mCurrentEquip == GameDataManager.instance.CurrentDoubleEquipId)
			{
				mBtn_Select.gameObject.SetActive(false);
			}
			else
			{
				mBtn_Select.gameObject.SetActive(true);
			}
		}
		else if(mEquipInfo.mUnlockLevel <= CacheData.Instance.GetUnLockLev())
		{
			//判断是否已经解锁
			if(CacheData.Instance.PlayerInfo.mUnlockEquipList.ContainsKey(mEquipInfo.mEquipType) && 
				CacheData.Instance.PlayerInfo.mUnlockEquipList[mEquipInfo.mEquipType].Contains(mEquipInfo.mEquipId))
			{
				mBtn_Buy.gameObject.SetActive(false);
				if(mEquipInfo.mEquipType == ClientTable.Eequipment.Skates && mCurrentEquip == GameDataManager.instance.CurrentSingleEquipId || 
					mEquipInfo.mEquipType == ClientTable.Eequipment.SkateboardEquipment && mCurrentEquip == GameDataManager.instance.CurrentDoubleEquipId)
				{
					mBtn_Select.gameObject.SetActive(false);
				}
				else
				{
					mBtn_Select.gameObject.SetActive(true);
				}
			}
			else
			{
				mCurrentCoin.SetActive (true);
				//更新滑雪板金币
				mText_CurrentEquipCoin.text = mEquipInfo.mUnlockCoin.ToString();
				mBtn_Buy.gameObject.SetActive (true);
				mBtn_Select.gameObject.SetActive (false);
			}
		}
		else
		{
			mBtn_Buy.gameObject.SetActive (false);
			mBtn_Select.gameObject.SetActive (false);
			mCurrentCoin.SetActive (true);
			mText_CurrentEquipCoin.text = mEquipInfo.mUnlockCoin.ToString ();
			mUnlockTxt.gameObject.SetActive (true);
			// The table text is formatted with the required level so the player sees which level
			// unlocks the board.
			mUnlockTxt.text = StringFormatter.Format(TextManager.GetInstance().GetText(91),mEquipInfo.mUnlockLevel);
		}
	}///< Inits the equip

	//根据滑雪板
	public void UpdateData(int id)
	{
		// Bars compare the viewed board with the board now equipped for the current type. All
		// green and red bars are hidden first, so only the stats that differ turn on below.
		TableEquiplnfo.EquipInfo equippedInfo = null;
		if(mCurrentEquipType == ClientTable.Eequipment.Skates)
		{
			equippedInfo = ClientTableDataManager.Instance.GetEquipInfo (GameDataManager.instance.CurrentSingleEquipId);
		}
		else
		{
			equippedInfo = ClientTableDataManager.Instance.GetEquipInfo (GameDataManager.instance.CurrentDoubleEquipId);
		}

		mAdd_Balance.gameObject.SetActive (false);
		mAdd_MoveSpeed.gameObject.SetActive (false);
		mAdd_RotateSpeed.gameObject.SetActive (false);

		mDec_Balance.gameObject.SetActive (false);
		mDec_MoveSpeed.gameObject.SetActive (false);
		mDec_RotateSpeed.gameObject.SetActive (false);
		// When the viewed id is either equipped id, no comparison is drawn and only the plain bars
		// show. Each stat is divided by its table maximum, which gives the slider value.
		if(id != GameDataManager.instance.CurrentSingleEquipId && id != GameDataManager.instance.CurrentDoubleEquipId)
		{
			float speed_final = mEquipInfo.mSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.SpeedMax;
			float jumpSpeed_final = mEquipInfo.mJumpSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.JumpSpeedMax;
			float rotateSpeed_final = mEquipInfo.mRollSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.RollSpeedMax;
			float directionRange_final = mEquipInfo.mDirectionRange/ClientTableDataManager.Instance.m_TableGameProperty.EquipDirectionRangeMax;

			float speed_selected = equippedInfo.mSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.SpeedMax;
			float jumpSpeed_selected = equippedInfo.mJumpSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.JumpSpeedMax;
			float rotateSpeed_selected = equippedInfo.mRollSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.RollSpeedMax;
			float directionRange_selected = equippedInfo.mDirectionRange/ClientTableDataManager.Instance.m_TableGameProperty.EquipDirectionRangeMax;
			// The plain bars start at the equipped values; a weaker stat below lowers its own.
			mNormal_MoveSpeed.value = speed_selected;
			mNormal_RotateSpeed.value = rotateSpeed_selected;
			mNormal_Balance.value = directionRange_selected;
			////速度
			if(speed_final != speed_selected)
			{
				if(speed_final > speed_selected)
				{
					// When the viewed board is stronger, the green bar shows its value under the
					// plain bar at the equipped value, so the difference reads as green.
					mAdd_MoveSpeed.gameObject.SetActive (true);
					mAdd_MoveSpeed.value = speed_final;
				}
				else
				{
					mDec_MoveSpeed.gameObject.SetActive (true);
					mDec_MoveSpeed.value = equippedInfo.mSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.SpeedMax;
					mNormal_MoveSpeed.gameObject.SetActive (true);
					mNormal_MoveSpeed.value = speed_final;
				}
			}

			if(rotateSpeed_final != rotateSpeed_selected)
			{
				if(rotateSpeed_final > rotateSpeed_selected)
				{
					mAdd_RotateSpeed.gameObject.SetActive (true);
					mAdd_RotateSpeed.value = rotateSpeed_final;
				}
				else
				{
					mDec_RotateSpeed.gameObject.SetActive (true);
					mDec_RotateSpeed.value = equippedInfo.mRollSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.RollSpeedMax;
					mNormal_RotateSpeed.gameObject.SetActive (true);
					mNormal_RotateSpeed.value = rotateSpeed_final;
				}
			}

			if(directionRange_final != directionRange_selected)
			{
				if(directionRange_final > directionRange_selected)
				{
					mAdd_Balance.gameObject.SetActive (true);
					mAdd_Balance.value = directionRange_final;
				}
				else
				{
					mNormal_Balance.gameObject.gameObject.SetActive (true);
					mNormal_Balance.value = directionRange_final;
					mDec_Balance.gameObject.SetActive (true);
					mDec_Balance.value = equippedInfo.mDirectionRange/ClientTableDataManager.Instance.m_TableGameProperty.EquipDirectionRangeMax;
				}
			}
		}
		else
		{
			// Equal-id case: the plain bars show the equipped board's own values.
			mNormal_Balance.gameObject.gameObject.SetActive (true);
			mNormal_Balance.value = equippedInfo.mDirectionRange/ClientTableDataManager.Instance.m_TableGameProperty.EquipDirectionRangeMax;

			mNormal_MoveSpeed.gameObject.SetActive (true);
			mNormal_MoveSpeed.value = equippedInfo.mSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.SpeedMax;

			mNormal_RotateSpeed.gameObject.SetActive (true);
			mNormal_RotateSpeed.value = equippedInfo.mRollSpeedPlus/ClientTableDataManager.Instance.m_TableGameProperty.RollSpeedMax;
		}
	}///< Updates the data

	/// <summary>
	/// Called with a clicked board id. The id is stored as the type's current board, all select
	/// frames are cleared and InitEquip redraws the model texture, stats and buttons. Select texts
	/// are left as they are, since they mark the equipped board.
	/// </summary>
	public void UpdateEquip(int id)
	{
		//记录最终选择的滑雪板ID
		if(mCurrentEquipType == ClientTable.Eequipment.Skates)
		{
			mCurrentSingleEquip = id;
		}
		else
		{
			mCurrentDoubleEquip = id;
		}
		mCurrentEquip = id;
		//点击切换滑雪板后更新UI
		if (mEquipData.ContainsKey(mCurrentEquipType)) 
		{
			for (int i = 0; i < mEquipData[mCurrentEquipType].Count; i++) 
			{
				if (mEquipData [mCurrentEquipType] [i]) 
				{
					mEquipData [mCurrentEquipType] [i].mSelect.gameObject.SetActive (false);
				} 
			}
		}
		//刷新滑雪板模型
		InitEquip ();
	}///< Updates the equip

	/// <summary>
	/// 点击按键回调
	/// </summary>
	public void OnClick_Switch_Double()
	{
		//清除上一个滑雪板
		if (mEquip != null) 
		{
			GameObject.DestroyImmediate (mEquip.gameObject);
		}
		mBtn_Switch_Double.gameObject.SetActive (false);
		mBtn_Switch_Single.gameObject.SetActive (true);
		//播放动画
		mSwitch.Play("Equipment_switch",0,0);

		mCurrentEquip = mCurrentDoubleEquip;
		mCurrentEquipType = ClientTable.Eequipment.SkateboardEquipment;

		//更新
		mScrollRect.gameObject.SetActive(false);
		mScrollRect_Robot.gameObject.SetActive(true);
		// List buttons are reset before the highlights are redrawn for the double list.
		mScrollRect_Robot.GetComponent<UI_Equip_ItemGroup> ().SetBtn ();
		UpdateItem();
		InitEquip();

		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}///< Raises the switch double event

	public void OnClick_Switch_Single()
	{
		//清除上一个滑雪板
		if (mEquip != null) 
		{
			GameObject.DestroyImmediate (mEquip.gameObject);
		}
		mBtn_Switch_Double.gameObject.SetActive (true);
		mBtn_Switch_Single.gameObject.SetActive (false);
		mSwitch.Play("Equipment_switch",0,0);

		mCurrentEquip = mCurrentSingleEquip;
		mCurrentEquipType = ClientTable.Eequipment.Skates;
		//更新
		mScrollRect_Robot.gameObject.SetActive(false);
		mScrollRect.gameObject.SetActive(true);
		mScrollRect.GetComponent<UI_Equip_ItemGroup> ().SetBtn ();
		InitEquip();

		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}///< Raises the switch single event

	/// <summary>
	/// Marks the select text on the board being viewed and saves it as the equipped board for its
	/// type. InitEquip runs afterwards, so Select is hidden because the board is now equipped.
	/// </summary>
	public void OnClick_Select()
	{
		if (mEquipData.ContainsKey(mCurrentEquipType)) 
		{
			for (int i = 0; i < mEquipData[mCurrentEquipType].Count; i++) 
			{
				if (mEquipData [mCurrentEquipType] [i] != null) 
				{
					if (mEquipData [mCurrentEquipType] [i].ID == mCurrentEquip) 
					{
						mEquipData [mCurrentEquipType] [i].mSelect_Text.gameObject.SetActive (true);
					} 
					else 
					{
						mEquipData [mCurrentEquipType] [i].mSelect_Text.gameObject.SetActive (false);
					}
				} 

			}
		}
		//save select equip
		if(mCurrentEquipType == ClientTable.Eequipment.Skates)
		{
			GameDataManager.instance.CurrentSingleEquipId = mCurrentEquip;
		}
		else
		{
			GameDataManager.instance.CurrentDoubleEquipId = mCurrentEquip;
		}
		InitEquip();
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}///< Raises the click select event

	public void OnClick_Buy()
	{
		// The equipment UI is hidden before the dialog opens. A Yes answer runs OnMessageYes,
		// while the OK dialog for too few coins has no callback.
		UIManager.instance.HideEquipUI ();
		if (CacheData.Instance.PlayerInfo.mCoinValue >= mEquipInfo.mUnlockCoin) 
		{
			//购买
			MessageboxInfo info=new MessageboxInfo();
			info.mId = mEquipInfo.mUnlockCoin.ToString();
			info.mInfo = StringFormatter.Format(TextManager.GetInstance().GetText(24),mEquipInfo.mUnlockCoin);
			info.mType=eType.Equip;
			info.mStyle=eStyle.YesNo;
			info.mEvent = OnMessageYes;
			MessageboxManager.instance.ShowMessagebox(info);
		} 
		else 
		{
			//提示不购买
			MessageboxInfo info = new MessageboxInfo();
			info.mInfo = TextManager.GetInstance().GetText(25);
			info.mType=eType.Equip;
			info.mStyle=eStyle.OK;
			MessageboxManager.instance.ShowMessagebox(info);
		}
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}///< Raises the click buy event

	/// <summary>
	/// Coins are checked again here because the balance may have changed since the dialog opened.
	/// Example: 500 coins and a price of 300 leave 300 deducted and 200 shown. Then Buy is swapped
	/// for Select and the board is added to the unlocked list unless it is already there.
	/// </summary>
	public void OnMessageYes()
	{
		//YES
		if(CacheData.Instance.PlayerInfo.mCoinValue >= mEquipInfo.mUnlockCoin)
		{
			CacheData.Instance.UseCoin(mEquipInfo.mUnlockCoin);
			mText_Coin.text = CacheData.Instance.PlayerInfo.mCoinValue.ToString();
			//购买之后隐藏购买信息并显示选择按钮
			mCurrentCoin.SetActive(false);
			mBtn_Buy.gameObject.SetActive(false);
			mBtn_Select.gameObject.SetActive(true);


			if(!CacheData.Instance.PlayerInfo.mUnlockEquipList.ContainsKey(mEquipInfo.mEquipType) || 
				!CacheData.Instance.PlayerInfo.mUnlockEquipList[mEquipInfo.mEquipType].Contains(mEquipInfo.mEquipId))
			{
				CacheData.Instance.UnlockEquip(mEquipInfo.mEquipType,mEquipInfo.mEquipId);
			}

		}
	}///< Raises the messagebox yes event

	public void OnClick_Home()
	{
		//关闭模型
		if (mEquip != null) {
			GameObject.DestroyImmediate (mEquip.gameObject);
		}
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
		this.gameObject.SetActive (false);
		mRoot.mMainHub.SetActive (true);
	}///< Raises the click home event
}
