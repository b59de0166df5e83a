/*
 * Shows the current map's achievements in five slots with a detail panel. A message-center update
 * fills the slots, hovering a slot shows its details and leaving the slot hides them. Init records
 * the achievement ids in slot order in mAchievementIDs, which the five hover handlers index by
 * position, so Init must run before any slot is hovered. Completed achievements get a tick and are
 * written to the player cache, and the tick animates only for ones not yet in the player's
 * completed list. The back button closes this screen and the door screen's mode objects, then
 * opens the mode UI.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Screen_achievement_ui_handler : MonoBehaviour,IObserver
{
    /// <summary>
    /// Door screen whose mode objects are hidden when Back is pressed.
    /// </summary>
    public Screen_door_ui_handler mMode;
    /// <summary>
    /// Achievement slots. Start and the hover handlers use indexes 0 to 4, so at least five are
    /// needed.
    /// </summary>
    public GameObject[] mAch;
    public GameObject   mInfo;

    public GameObject mCompleted;
    public Text mAchTitle;
    public Text mAchDes;
    public Text mReward;
    public Button mBtn_Map;
    public Button mBtn_Back;

    private ObjMsgCenter msgCenter;

    /// <summary>
    /// Achievement ids in the order their slots were filled, so index n belongs to mAch[n].
    /// </summary>
    List<int> mAchievementIDs = new List<int>();

    /// <summary>
    /// Hides the details first and wires the back button's hover sound and click. Each slot gets
    /// its own enter handler plus a shared exit handler, and the handlers named OnClick_Achievement
    /// fire on pointer enter, not on click.
    /// </summary>
    void Start()
    {
        mInfo.SetActive(false);
        
        UI_Event _eventListener = UI_Event.Get(mBtn_Back);
        _eventListener.onEnter = this.OnMove;
        mBtn_Back.onClick.AddListener(new UnityEngine.Events.UnityAction(OnClickBack));

        _eventListener = UI_Event.Get(mAch[0].GetComponent<Button>());
        _eventListener.onEnter = this.OnClick_Achievement1;
        _eventListener.onExit = this.OnExit;

        _eventListener = UI_Event.Get(mAch[1].GetComponent<Button>());
        _eventListener.onEnter = this.OnClick_Achievement2;
        _eventListener.onExit = this.OnExit;

        _eventListener = UI_Event.Get(mAch[2].GetComponent<Button>());
        _eventListener.onEnter = this.OnClick_Achievement3;
        _eventListener.onExit = this.OnExit;

        _eventListener = UI_Event.Get(mAch[3].GetComponent<Button>());
        _eventListener.onEnter = this.OnClick_Achievement4;
        _eventListener.onExit = this.OnExit;

        _eventListener = UI_Event.Get(mAch[4].GetComponent<Button>());
        _eventListener.onEnter = this.OnClick_Achievement5;
        _eventListener.onExit = this.OnExit;

        InitDatamodel();
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    void OnExit(PointerEventData eventData, UI_Event ev)
    {
        mInfo.SetActive(false);
    }

    private void InitDatamodel()
    {
        
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    /// <summary>
    /// Handles only MEG_UPDATE_ACHIEVEMENT. Its data must be a boxed int, otherwise the cast
    /// throws.
    /// </summary>
    public void InfoUpdate(object data, string msgName)
    {
        if (msgName == UIManager.MEG_UPDATE_ACHIEVEMENT)
        {
            Init((int)data);
        }
    }


    #region Normal Handler
    /// <summary>
    /// mapID is not read: the slots are filled from the AchievementManager's current map. Keys go
    /// to slots in dictionary enumeration order, one slot per key, so the map must not have more
    /// achievements than there are slots. A null dictionary leaves the list empty and the slots as
    /// they were.
    /// </summary>
    public void Init(int mapID)
    {

        Dictionary<int, AchievementData> achData = AchievementManager.instance.GetCurrentMapAchievementData();
        mAchievementIDs.Clear();
        if (achData != null)
        {
            int index = 0;
            foreach (int key in achData.Keys)
            {
                if (!mAchievementIDs.Contains(key))
                {
                    mAchievementIDs.Add(key);
                }
                AchievementData achievement;

                TableAchievementlnfo.AchievementInfo achInfo = ClientTableDataManager.Instance.GetAchievement(key);

                // The icon texture is loaded from Resources under icon/Achievement/ plus the
                // table's icon name.
                mAch[index].transform.Find("Icon").GetComponent<RawImage>().texture = Resources.Load("icon/Achievement/"+achInfo.mAchIcon, typeof(Texture)) as Texture;
                
                mAch[index].transform.Find("Arroeicon").gameObject.SetActive(false);


                // The key comes from the same dictionary, so TryGetValue succeeds and every slot
                // reaches the status check.
                if (achData.TryGetValue(key, out achievement))
                {
                    if (achievement.mAchStatus <= 1)
                    {
                        mAch[index].transform.Find("Completed").gameObject.SetActive(false);
                    }
                    else if (achievement.mAchStatus > 1)
                    {
                        // Status 1 or below hides the tick, and status above 1 shows it.
                        Animator ac = mAch[index].transform.Find("Completed").GetComponent<Animator>();

                        mAch[index].transform.Find("Completed").GetComponent<Image>().color = new Color(255, 255, 255,255);
                        mAch[index].transform.Find("Completed/Icon").GetComponent<Image>().color = new Color(255, 255, 255, 255);
                        mAch[index].transform.Find("Completed/Icon").transform.localScale = new Vector3(1, 1, 1);
                        mAch[index].transform.Find("Completed/Icon").transform.localPosition = new Vector3(6.7f, -10.6f, 0f);
                        // The animator starts disabled and is enabled again only when the player's
                        // cached completed list lacks this key. The tick therefore animates only
                        // the first time, and a null PlayerInfo keeps it still.
                        ac.enabled = false;
                        mAch[index].transform.Find("Completed").gameObject.SetActive(false);
                        if (CacheData.Instance.PlayerInfo != null && !CacheData.Instance.PlayerInfo.mCompleteAchievementList.Contains(key))
                        { 
                            ac.enabled = true;
                        }
                        // Records the completion after the check above, so the next Init finds the
                        // key and shows a still tick. The Completed object is turned off and back
                        // on around this step.
                        CacheData.Instance.CompleteAchievement(key); 
                        mAch[index].transform.Find("Completed").gameObject.SetActive(true);
                    }
                }

                index++;
            }

        }
        

    }

    /// <summary>
    /// Fills the detail panel for achievement id. The slot index is id minus five for each earlier
    /// map, minus one: on map 2, id 7 gives 7 - 5 - 1 = 1, the second slot, so five consecutive ids
    /// per map are assumed. The description is formatted with mValue1, mValue2, both or neither,
    /// depending on the group that mAchId belongs to.
    /// </summary>
    public void UpdateAch(int id)
    {
        TableAchievementlnfo.AchievementInfo achInfo = ClientTableDataManager.Instance.GetAchievement(id);

        if (AchievementManager.instance.GetCurrentMapAchievementData() != null && AchievementManager.instance.GetCurrentMapAchievementData().ContainsKey(id))
        {
            if (AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchStatus <= 1)
            {
                mAch[id - (AchievementManager.instance.CurrentMap - 1) * 5 - 1].transform.Find("Completed").gameObject.SetActive(false);
                mCompleted.SetActive(false);

            }
            else if (AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchStatus > 1)
            {
                CacheData.Instance.CompleteAchievement(id); 
                mAch[id - (AchievementManager.instance.CurrentMap - 1) * 5 - 1].transform.Find("Completed").gameObject.SetActive(true);
                mCompleted.SetActive(true);
            }
        }

        mAchTitle.text = TextManager.GetInstance().GetText(achInfo.mAchTitle);
        if (AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eSupperJumper
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eAirForce
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eSpinner
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eBalanceIsKey
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eFliper
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eSupperJumper2)
        {
            mAchDes.text = StringFormatter.Format(TextManager.GetInstance().GetText(achInfo.mAchDesc), achInfo.mValue1);
        }
        else if (AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eBestPerformance
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eNonStop
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eRailWalker)
        {
            mAchDes.text = StringFormatter.Format(TextManager.GetInstance().GetText(achInfo.mAchDesc), achInfo.mValue2);
        }
        else if (AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eOnFire
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eOnFire2
            || AchievementManager.instance.GetCurrentMapAchievementData()[id].mAchId == (int)AchievementEnum.eEverything
            )
        {
            mAchDes.text = StringFormatter.Format(TextManager.GetInstance().GetText(achInfo.mAchDesc), achInfo.mValue1, achInfo.mValue2);
        }
        else
        {
            mAchDes.text = TextManager.GetInstance().GetText(achInfo.mAchDesc);
        }

        // The reward shows the table's bonus number as plain text.
        mReward.text = achInfo.mBonus.ToString();
    }
    #endregion
    #region Event Handler
    /// <summary>
    /// Hovering slot 1 shows the panel and fills it for the first recorded id. It throws if Init
    /// recorded no ids.
    /// </summary>
    public void OnClick_Achievement1(PointerEventData eventData, UI_Event ev)
    {
        mInfo.SetActive(true);
        UpdateAch(mAchievementIDs[0]);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    public void OnClick_Achievement2(PointerEventData eventData, UI_Event ev)
    {
        mInfo.SetActive(true);
        UpdateAch(mAchievementIDs[1]);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    public void OnClick_Achievement3(PointerEventData eventData, UI_Event ev)
    {
        mInfo.SetActive(true);
        UpdateAch(mAchievementIDs[2]);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    public void OnClick_Achievement4(PointerEventData eventData, UI_Event ev)
    {
        mInfo.SetActive(true);
        UpdateAch(mAchievementIDs[3]);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    public void OnClick_Achievement5(PointerEventData eventData, UI_Event ev)
    {
        mInfo.SetActive(true);
        UpdateAch(mAchievementIDs[4]);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }

    #endregion
    #region UI Event Handler

    /// <summary>
    /// Hides the door screen's mode objects and this screen, then asks UIManager for the mode UI.
    /// </summary>
    public void OnClickBack()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        mMode.mModeGo.SetActive(false);
        mMode.mModeBottom.SetActive(false);
        this.gameObject.SetActive(false);
        UIManager.instance.ShowModeUI();
    }

    /// <summary>
    /// Closes only this screen and leaves the mode UI as it is.
    /// </summary>
    public void OnClickMap()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);
        this.gameObject.SetActive(false);
    }

    #endregion
}
