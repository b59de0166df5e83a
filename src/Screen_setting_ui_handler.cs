/*
 * Drives the settings screen and its graphics sub-panel, both backed by the shared GameSetting
 * instance. OnEnable redraws the tutorial, music and sound switches from the stored flags each
 * time the screen opens. Start runs once to wire hover sounds, click handlers, toggle listeners
 * and localized labels. Graphics toggles write their value and save only when switched on.
 * BtnGraphic pushes stored values back into the toggles when the sub-panel opens. A hidden counter
 * on the sound switch reveals the build label after enough clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class Screen_setting_ui_handler : MonoBehaviour 
{			
	/// <summary>
	/// Each setting is a pair of buttons; exactly one of a pair is active. The "On" button shows
	/// while the feature is enabled, and clicking it turns the feature off.
	/// </summary>
	public Button mTutorial_On;
	public Button mMusic_On;
	public Button mSound_On;

	public Button mTutorial_Off;
	public Button mMusic_Off;
	public Button mSound_Off;

	public Button mBtnGraphic;
	public Button mBtnBack_Graphic;
	public Button mBtnBack;

	public GameObject mSetting;
	public GameObject mGraphic;
	public Text mSize;
	public Text mSpeed;
	public Text mLimit;
	public Text mVersion;

	/// <summary>
	/// Start indexes these lists directly, so they need at least 3, 4 and 3 entries respectively,
	/// or it throws ArgumentOutOfRangeException.
	/// </summary>
	public List<Toggle> mCameraSwitchSpeed = new List<Toggle>();
	public List<Toggle> mMaskSize = new List<Toggle>();
	public List<Toggle> mTextureLimit = new List<Toggle>();

	/// <summary>
	/// Counts clicks on either sound button since the screen was last enabled; BtnClickSoundOn
	/// reveals mVersion once this reaches 10.
	/// </summary>
	private int mClickCount = 0;
	
	private void OnEnable()
	{
		// Resetting here means the version reveal needs ten clicks within one visit to the screen.
		mClickCount = 0;
		if(GameSetting.instance.enableTutorial)
		{
			mTutorial_On.gameObject.SetActive(true);
			mTutorial_Off.gameObject.SetActive(false);
		}
		else
		{
			mTutorial_On.gameObject.SetActive(false);
			mTutorial_Off.gameObject.SetActive(true);
		}
		if(GameSetting.instance.enableMusic)
		{
			mMusic_On.gameObject.SetActive(true);
			mMusic_Off.gameObject.SetActive(false);
		}
		else
		{
			mMusic_On.gameObject.SetActive(false);
			mMusic_Off.gameObject.SetActive(true);
		}
		if(GameSetting.instance.enableSfx)
		{
			mSound_On.gameObject.SetActive(true);
			mSound_Off.gameObject.SetActive(false);
		}
		else
		{
			mSound_On.gameObject.SetActive(false);
			mSound_Off.gameObject.SetActive(true);
		}
	}
	
	void Start () 
	{
		// UI_Event.Get returns the event component for each button, and onEnter plays the hover
		// sound when the pointer enters it.
		UI_Event ev = UI_Event.Get(mTutorial_On);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mMusic_On);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mSound_On);
		ev.onEnter = OnMove;

		ev = UI_Event.Get(mTutorial_Off);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mMusic_Off);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mSound_Off);
		ev.onEnter = OnMove;

		ev = UI_Event.Get(mBtnBack);
		ev.onEnter = OnMove;

		ev = UI_Event.Get(mBtnGraphic);
		ev.onEnter = OnMove;
		ev = UI_Event.Get(mBtnBack_Graphic);
		ev.onEnter = OnMove;

		mTutorial_On.onClick.AddListener (() => {BtnClickTutorialOn();});
		mMusic_On.onClick.AddListener (() => {BtnClickMusicOn();});
		mSound_On.onClick.AddListener (() => {BtnClickSoundOn();});

		mTutorial_Off.onClick.AddListener (() => {BtnClickTutorialOff();});
		mMusic_Off.onClick.AddListener (() => {BtnClickMusicOff();});
		mSound_Off.onClick.AddListener (() => {BtnClickSoundOff();});

		mBtnBack.onClick.AddListener (() => {BtnBack();});
		mBtnGraphic.onClick.AddListener (() => {BtnGraphic();});
		mBtnBack_Graphic.onClick.AddListener (() => {BtnBack_Graphic();});

		//translate
		mBtnGraphic.transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(78);
		mSize.text = TextManager.GetInstance().GetText(79);
		mSpeed.text = TextManager.GetInstance().GetText(84);
		mLimit.text = TextManager.GetInstance().GetText(87);

		// The implicit Unity bool check skips entries that are unassigned or destroyed. The index
		// access itself still needs the list to be long enough.
		if(mCameraSwitchSpeed[0]){
			mCameraSwitchSpeed[0].onValueChanged.AddListener(OnValueChangeSlow_Speed);
			mCameraSwitchSpeed[0].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(86);
		}
		if(mCameraSwitchSpeed[1]){
			mCameraSwitchSpeed[1].onValueChanged.AddListener(OnValueChangeMiddle_Speed);
			// The middle option in all three groups uses the same text id.
			mCameraSwitchSpeed[1].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(81);
		}
		if(mCameraSwitchSpeed[2]){
			mCameraSwitchSpeed[2].onValueChanged.AddListener(OnValueChangeFast_Speed);
			mCameraSwitchSpeed[2].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(85);
		}

		if(mMaskSize[0]){
			mMaskSize[0].onValueChanged.AddListener(OnValueChangeSmall_Size);
			mMaskSize[0].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(80);
		}
		if(mMaskSize[1]){
			mMaskSize[1].onValueChanged.AddListener(OnValueChangeMiddle_Size);
			mMaskSize[1].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(81);
		}
		if(mMaskSize[2]){
			mMaskSize[2].onValueChanged.AddListener(OnValueChangeLarge_Size);
			mMaskSize[2].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(82);
		}
		if(mMaskSize[3]){
			mMaskSize[3].onValueChanged.AddListener(OnValueChangeHidden_Size);
			mMaskSize[3].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(83);
		}

		if(mTextureLimit[0]){
			mTextureLimit[0].onValueChanged.AddListener(OnValueChangeLow_Limit);
			mTextureLimit[0].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(88);
		}
		if(mTextureLimit[1]){
			mTextureLimit[1].onValueChanged.AddListener(OnValueChangeMiddle_Limit);
			mTextureLimit[1].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(81);
		}
		if(mTextureLimit[2]){
			mTextureLimit[2].onValueChanged.AddListener(OnValueChangeHigh_Limit);
			mTextureLimit[2].transform.Find("Text").GetComponent<Text>().text = TextManager.GetInstance().GetText(89);
		}
	}

	private void OnMove(PointerEventData eventData, UI_Event ev)
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
	}

	public void OnValueChangeSlow_Speed(bool IsOn)
	{
		// Toggle.onValueChanged also fires with false for a toggle being turned off. Ignoring
		// false means only the newly chosen option writes and saves. The same guard appears in
		// every handler below.
		if(IsOn)
		{
			GameSetting.instance.CameraSwitchSpeed = (int)CameraSwitchSpeed.Slow;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}

	public void OnValueChangeMiddle_Speed(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.CameraSwitchSpeed = (int)CameraSwitchSpeed.Middle;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}

	public void OnValueChangeFast_Speed(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.CameraSwitchSpeed = (int)CameraSwitchSpeed.Fast;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}

	//size
	public void OnValueChangeSmall_Size(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.GoggleSize = (int)GoggleSize.Small;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}
	
	public void OnValueChangeMiddle_Size(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.GoggleSize = (int)GoggleSize.Middle;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}
	
	public void OnValueChangeLarge_Size(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.GoggleSize = (int)GoggleSize.Large;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}
	
	public void OnValueChangeHidden_Size(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.GoggleSize = (int)GoggleSize.Hidden;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}

	public void OnValueChangeLow_Limit(bool IsOn)
	{
		if(IsOn)
		{
			// Texture limit values run opposite to toggle order: Low writes 3, Middle 2 and High
			// 0. BtnGraphic applies the same mapping when it restores the toggles.
			GameSetting.instance.TextureLimit = 3;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}

	public void OnValueChangeMiddle_Limit(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.TextureLimit = 2;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}

	public void OnValueChangeHigh_Limit(bool IsOn)
	{
		if(IsOn)
		{
			GameSetting.instance.TextureLimit = 0;
			SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
			GameSetting.instance.SaveSettingInfo();
		}
	}


	private void BtnClickTutorialOn()
	{
		// Clicking the visible "On" button disables the tutorial and marks it complete in
		// CacheData.
		GameSetting.instance.enableTutorial = false;
		CacheData.Instance.TutorialComplete();
		mTutorial_On.gameObject.SetActive(false);
		mTutorial_Off.gameObject.SetActive(true);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}

	private void BtnClickTutorialOff()
	{
		GameSetting.instance.enableTutorial = true;
		// Re-enabling also resets TutorialManager, so the tutorial can run again.
		CacheData.Instance.TutorialOn();
		TutorialManager.instance.Reset();

		mTutorial_On.gameObject.SetActive(true);
		mTutorial_Off.gameObject.SetActive(false);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}

	private void BtnClickMusicOn()
	{
		GameSetting.instance.enableMusic = false;
		mMusic_On.gameObject.SetActive(false);
		mMusic_Off.gameObject.SetActive(true);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}
	
	private void BtnClickMusicOff()
	{
		GameSetting.instance.enableMusic = true;
		mMusic_On.gameObject.SetActive(true);
		mMusic_Off.gameObject.SetActive(false);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}

	private void BtnClickSoundOn()
	{
		mClickCount++;
		// The count rises on both sound buttons but is only checked here. If sound starts on, odd
		// clicks land on this button, so the label appears on click 11. If sound starts off, it
		// appears on click 10.
		if(mClickCount >= 10){
			mVersion.gameObject.SetActive(true);
			mVersion.text = "Build date: " + Constants.VERSION_CODE;
		}
		GameSetting.instance.enableSfx = false;
		mSound_On.gameObject.SetActive(false);
		mSound_Off.gameObject.SetActive(true);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}
	
	private void BtnClickSoundOff()
	{
		mClickCount++;
		GameSetting.instance.enableSfx = true;
		mSound_On.gameObject.SetActive(true);
		mSound_Off.gameObject.SetActive(false);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}
	
	private void BtnBack()
	{
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
		// The main UI is shown before this object deactivates, so the next OnEnable redraws the
		// switches from GameSetting.
		UIManager.instance.ShowMainUI();
		this.gameObject.SetActive(false);
	}

	private void BtnGraphic()
	{
		mSetting.SetActive(false);
		mGraphic.SetActive(true);
		// Toggle i is on when the stored speed equals i+1. For example, a stored 2 turns on
		// mCameraSwitchSpeed[1] and clears the others. Setting isOn raises onValueChanged, so the
		// handlers above can run here, saving and playing the select sound.
		for(int i = 0; i < mCameraSwitchSpeed.Count; i++)
		{
			if(GameSetting.instance.CameraSwitchSpeed == i + 1)
				mCameraSwitchSpeed[i].isOn = true;
			else
				mCameraSwitchSpeed[i].isOn = false;
		}

		// Uses the same i+1 match as the speed toggles, across all four size options.
		for(int i = 0; i < mMaskSize.Count; i++)
		{
			if(GameSetting.instance.GoggleSize == i + 1)
				mMaskSize[i].isOn = true;
			else
				mMaskSize[i].isOn = false;
		}

		// Maps 0 to index 2, 2 to index 1 and 3 to index 0. Any other stored value leaves the
		// toggles as they were.
		if(GameSetting.instance.TextureLimit == 0)
		{
			for(int i = 0; i < mTextureLimit.Count; i++)
			{
				if(i == 2)
					mTextureLimit[i].isOn = true;
				else
					mTextureLimit[i].isOn = false;
			}
		}

		if(GameSetting.instance.TextureLimit == 2)
		{
			for(int i = 0; i < mTextureLimit.Count; i++)
			{
				if(i == 1)
					mTextureLimit[i].isOn = true;
				else
					mTextureLimit[i].isOn = false;
			}
		}

		if(GameSetting.instance.TextureLimit == 3)
		{
			for(int i = 0; i < mTextureLimit.Count; i++)
			{
				if(i == 0)
					mTextureLimit[i].isOn = true;
				else
					mTextureLimit[i].isOn = false;
			}
		}

		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
	}

	private void BtnBack_Graphic()				
	{
		mSetting.SetActive(true);
		mGraphic.SetActive(false);
		SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
	}
}
