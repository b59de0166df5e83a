/*
 * Runs the character skin screen: it lists one character's skins, shows a 3D preview of the chosen
 * skin and handles buying and equipping. InitID is the entry point. It goes through
 * OnBackCharacter and UpdateCharacterUI, which fill the item slots and then call InitCharacter to
 * rebuild the preview and the Buy/Select buttons. UI_Skin_Item slots call back into this handler
 * with the instance passed to Init. mCurrent_Id, mCurrent_Skinid and mSkin hold the shown
 * selection, and the buy and select handlers act on them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Screen_skin_ui_handler : MonoBehaviour 
{	
	public UI_Controller mRoot;

	public Text 	mSkinName;
	public Text 	mSkinCoin;
	public Button 	mBtnBuy;
	public Button 	mBtnSelect;
	public Button 	mBtnBack;
	
	public List<GameObject> mSkinList;

	/// <summary>
	/// Table row for the shown skin; OnClick_Buy and OnMessageYes read its price.
	/// </summary>
	private TablePlayerSkinlnfo.SkinInfo 	mSkin;
	/// <summary>
	/// Preview model instance owned by this screen; InitCharacter and OnClick_Home destroy it.
	/// </summary>
	private GameObject 	mPlayer;
	/// <summary>
	/// Maps skin id to its list slot, so OnMessageYes can hide the lock and price on the slot just
	/// bought. UpdateCharacterUI rebuilds it.
	/// </summary>
	private Dictionary<int, UI_Skin_Item> mPlayerData = new Dictionary<int, UI_Skin_Item>();
	private int mCurrent_Id = 1;
	private int mCurrent_Skinid = 1;

	void Start()
	{
		mBtnBuy.onClick.AddListener(() => {OnClick_Buy();});
		mBtnSelect.onClick.AddListener(() => {OnClick_Select();});
		mBtnBack.onClick.AddListener(() => {OnClick_Home();});

		UI_Event ev = UI_Event.Get(mBtnBuy);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mBtnSelect);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mBtnBack);
		ev.onEnter = OnMove;
	}

	private void OnMove(PointerEventData eventData, UI_Event ev)
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
	}

	/// <summary>
	/// Must run before the screen is used, because it triggers the full rebuild and refreshes the
	/// coin label.
	/// </summary>
	public void InitID(int playId, int SkinID)
	{
		mCurrent_Id = playId;
		mCurrent_Skinid = SkinID;
		OnBackCharacter();
		mSkinCoin.text = CacheData.Instance.PlayerInfo.mCoinValue.ToString();
	}

	public void OnBackCharacter()
	{
		if(mPlayerData != null){
			mPlayerData.Clear();
		}
		
		UpdateCharacterUI();
	}

	public void UpdateUIEffctList(bool isClick)
	{
		// When isClick is true, the mSelect highlight is cleared on every active slot. The
		// mSelect_Text marker stays only on the slot whose character and skin ids match
		// GameDataManager's equipped pair.
		for (int i = 0; i < mSkinList.Count; i++) 
		{
			if (mSkinList [i].activeSelf) 
			{
				if(isClick)
					mSkinList [i].GetComponent<UI_Skin_Item> ().mSelect.gameObject.SetActive (false);
				if(mSkinList [i].GetComponent<UI_Skin_Item> ().ID == (int)GameDataManager.instance.CurrentPlayerId)
				{
					if(mSkinList [i].GetComponent<UI_Skin_Item> ().SkinID != GameDataManager.instance.CurrentPlayerSkinId)
						mSkinList [i].GetComponent<UI_Skin_Item> ().mSelect_Text.gameObject.SetActive(false);
					else
						mSkinList [i].GetComponent<UI_Skin_Item> ().mSelect_Text.gameObject.SetActive(true);
				}
				else
				{
					mSkinList [i].GetComponent<UI_Skin_Item> ().mSelect_Text.gameObject.SetActive(false);
				}
			}
		}
	}

	public void InitCharacter(int playerId, int skinId)
	{
		if(mPlayer != null)
		{
			mPlayer.SetActive(false);
			// DestroyImmediate removes the old model at once, so it never coexists with the new
			// instance created below in the same frame.
			Object.DestroyImmediate(mPlayer.gameObject);
		}

		mCurrent_Id		= playerId;
		mCurrent_Skinid	= skinId;
		mSkin 			= ClientTableDataManager.Instance.GetSkinInfo(mCurrent_Id,mCurrent_Skinid);
		// The UI model is looked up by the skin's object name plus "_UI". Its local pose and scale
		// are fixed here, with Panda at 3 and other characters at 3.5.
		mPlayer 		= ResourceManager.Instance.GetUIInstanceByName(mSkin.mObjName + "_UI");
		mPlayer.transform.SetParent(this.transform);
		mPlayer.transform.localPosition	= new Vector3(0.6f, 2.8f, 6.6f);
		mPlayer.transform.localEulerAngles = new Vector3(0, 146, 0);
		if(playerId == (int)PlayerEnum.Panda)
			mPlayer.transform.localScale = new Vector3 (3, 3, 3);
		else
			mPlayer.transform.localScale	= new Vector3 (3.5f, 3.5f, 3.5f);
		Texture 	ski 		= ResourceManager.Instance.GetSkiTextureById(GameDataManager.instance.CurrentSingleEquipId);
		Texture 	skin 		= ResourceManager.Instance.GetSkinTextureById(mCurrent_Id, mCurrent_Skinid);

		// Each character has its own child paths for board and body. Bruno and Cute_Girl take the
		// single-equip ski texture; Robot and Panda reload it from the double-equip id. Other ids
		// get no texture and no sound.
		if(mCurrent_Id == (int)PlayerEnum.Bruno)
		{
			mPlayer.transform.Find("Huaban/Skiboard-boy").GetComponent<MeshRenderer>().material.mainTexture = ski;
			mPlayer.transform.Find("boby/Bruno").GetComponent<SkinnedMeshRenderer>().material.mainTexture = skin;
			SoundController.mSoundEffect.Play(SoundID.CHARACTER_02_SELECT);
		}
		else if(mCurrent_Id == (int)PlayerEnum.Cute_Girl)
		{
			mPlayer.transform.Find("Huaban/Skiboard-girl").GetComponent<MeshRenderer>().material.mainTexture = ski;
			mPlayer.transform.Find("boby/Cute_girl").GetComponent<SkinnedMeshRenderer>().material.mainTexture = skin;
			SoundController.mSoundEffect.Play(SoundID.CHARACTER_01_SELECT);
		}
		else if(mCurrent_Id == (int)PlayerEnum.Robot)
		{
			ski = ResourceManager.Instance.GetSkiTextureById(GameDataManager.instance.CurrentDoubleEquipId);
			mPlayer.transform.Find("Huaban/snowboards_001").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
			mPlayer.transform.Find("Huaban/Robot01").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
			mPlayer.transform.Find("boby/Robot").GetComponent<SkinnedMeshRenderer>().material.mainTexture = skin;
			SoundController.mSoundEffect.Play(SoundID.CHARACTER_03_SELECT);
		}
		else if(mCurrent_Id == (int)PlayerEnum.Panda)
		{
			ski = ResourceManager.Instance.GetSkiTextureById(GameDataManager.instance.CurrentDoubleEquipId);
			mPlayer.transform.Find("Huaban/snowboards_text_001").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
			mPlayer.transform.Find("Huaban/snowboards_text_002").GetComponent<SkinnedMeshRenderer>().material.mainTexture = ski;
			mPlayer.transform.Find("boby/Panda").GetComponent<SkinnedMeshRenderer>().material.mainTexture = skin;
			SoundController.mSoundEffect.Play(SoundID.CHARACTER_04_SELECT);
		}
		mSkinName.text 	= TextManager.GetInstance().GetText(mSkin.mSkinName);

		// Both buttons start hidden. If the character has no unlock entry, neither is shown. An
		// unlocked skin shows Select unless it is already equipped, and a locked skin shows Buy.
		mBtnBuy.gameObject.SetActive(false);
		mBtnSelect.gameObject.SetActive(false);
		List<int> unlockSkin = new List<int>();
		if(CacheData.Instance.PlayerInfo.mUnlockCharSkinDic.TryGetValue (mCurrent_Id, out unlockSkin))
		{
				if(unlockSkin.Contains(mCurrent_Skinid)){
					if(mCurrent_Id == (int)GameDataManager.instance.CurrentPlayerId && mCurrent_Skinid == GameDataManager.instance.CurrentPlayerSkinId){
						mBtnSelect.gameObject.SetActive(false);
					}
					else{
						mBtnSelect.gameObject.SetActive(true);
					}
				}
				else{
					mBtnBuy.gameObject.SetActive (true);				
				}
		}
	}

	private void UpdateCharacterUI()
	{
		// Runs before the slots are hidden, so it clears highlights on slots still active from the
		// previous character.
		UpdateUIEffctList (true);
		mSkin = ClientTableDataManager.Instance.GetSkinInfo(mCurrent_Id, mCurrent_Skinid);
		for(int i = 0; i < mSkinList.Count; i++)
		{
			mSkinList[i].SetActive(false);
		}
		if(mPlayerData != null)
		{
			mPlayerData.Clear();
		}
		Dictionary<int, TablePlayerSkinlnfo.SkinInfo> list = ClientTableDataManager.Instance.GetSkinInfoDic(mCurrent_Id);
		// A null table returns early, leaving every slot hidden and the old preview in place.
		if(list == null) 
			return;
		// Slot i is given skin id i+1, so skin ids must run 1..Count and mSkinList needs at least
		// Count entries. Slots are only initialized when the character has an unlock entry.
		for(int i = 0; i < list.Count; i++)
		{
			mSkinList[i].SetActive(true);
			List<int> unlockSkin = new List<int>();
			if(CacheData.Instance.PlayerInfo.mUnlockCharSkinDic.TryGetValue(mCurrent_Id, out unlockSkin))
			{
				if(!unlockSkin.Contains(i + 1))
				{
					// A locked skin is initialized with (true, true), the current unlocked skin
					// with (true, false) and other unlocked skins with (false, false).
					mSkinList[i].GetComponent<UI_Skin_Item>().Init(this,mCurrent_Id, i + 1, true, true);
				}
				else
				{
					for(int j = 0; j < unlockSkin.Count; j++)
					{
						if(unlockSkin[j] == i + 1)
						{
							if(mCurrent_Skinid == unlockSkin[j]){
								mSkinList[i].GetComponent<UI_Skin_Item>().Init(this,mCurrent_Id, i + 1, true, false);
							}
							else{
								mSkinList[i].GetComponent<UI_Skin_Item>().Init(this,mCurrent_Id, i + 1, false, false);
							}
						}
					}
				}
			}

			if(!mPlayerData.ContainsKey(i + 1))
			{
				mPlayerData.Add(i + 1, mSkinList[i].GetComponent<UI_Skin_Item>());
			}
		}

		InitCharacter(mCurrent_Id, mCurrent_Skinid);
	}
	
	private void OnClick_Buy()
	{
		// The skin UI is hidden before either message box opens.
		UIManager.instance.HideSkinUI();
		if(CacheData.Instance.PlayerInfo.mCoinValue >= mSkin.mPrice)
		{
			MessageboxInfo Info = new MessageboxInfo();
			
			// The price goes into mId as a string and is also formatted into the confirmation
			// text. Choosing Yes calls OnMessageYes.
			Info.mId    = mSkin.mPrice.ToString() ;
			Info.mInfo  = StringFormatter.Format(TextManager.GetInstance().GetText(23),mSkin.mPrice);  
			Info.mType  = eType.Skin;
			Info.mStyle = eStyle.YesNo;
			Info.mEvent = OnMessageYes;
			MessageboxManager.instance.ShowMessagebox (Info);
		}
		else{
			MessageboxInfo Info = new MessageboxInfo();
			Info.mInfo  = TextManager.GetInstance().GetText(25);  
			Info.mType  = eType.Skin;
			Info.mStyle = eStyle.OK;
			MessageboxManager.instance.ShowMessagebox (Info);
		}
	}

	public void OnMessageYes()
	{
		// Coins are checked again because time passes between the prompt and the answer. When
		// enough, they are spent and the label is refreshed.
		if(CacheData.Instance.PlayerInfo.mCoinValue >= mSkin.mPrice){
			CacheData.Instance.UseCoin(mSkin.mPrice);
			mSkinCoin.text	= CacheData.Instance.PlayerInfo.mCoinValue.ToString();

		}
		mBtnBuy.gameObject.SetActive(false);
		mBtnSelect.gameObject.SetActive(true);
		// Unlocks the shown skin and swaps Buy for Select. If the skin has a list slot, its lock
		// and price are hidden too.
		CacheData.Instance.UnLockCharSkin(mCurrent_Id, mCurrent_Skinid);
		if(mPlayerData.ContainsKey(mCurrent_Skinid))
		{
			mPlayerData[mCurrent_Skinid].mLock.gameObject.SetActive(false);
			mPlayerData[mCurrent_Skinid].mSkinPrice.gameObject.SetActive(false);
		}
	}
	
	private void OnClick_Select()
	{

		// Equips the shown character and skin in GameDataManager. Markers are then refreshed with
		// isClick false, so slot highlights stay.
		GameDataManager.instance.CurrentPlayerId			= (PlayerEnum)mCurrent_Id;
		GameDataManager.instance.CurrentPlayerSkinId	= mCurrent_Skinid;
		if(mPlayerData == null)
			return;
		UpdateUIEffctList (false);
		mBtnSelect.gameObject.SetActive(false);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}
	
	public void OnClick_Home()
	{
		if(mPlayer != null)
		{
			// Object.Destroy is deferred to the end of the frame, unlike the DestroyImmediate call
			// in InitCharacter.
			Object.Destroy(mPlayer.gameObject);
		}
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
		// Control returns to mRoot's character view before this screen deactivates.
		mRoot.OnCharacterClick();
		this.gameObject.SetActive(false);
	}
}
