using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One board in the equipment list. A click shows that board on the equipment screen.
/// </summary>
public class UI_Equip_Item : MonoBehaviour
{
    /// <summary>
    /// Highlight of the board being viewed.
    /// </summary>
    public Image mSelect;
    /// <summary>
    /// "Selected" marker of the board equipped in its slot.
    /// </summary>
    public Text mSelect_Text;

    private Screen_equip_ui_handler mRoot;
    private int mId;

    public int ID
    {
        get { return mId; }
    }

    void Awake()
    {
        UI_Event ev = UI_Event.Get(this);
        ev.onClick = OnClick;
        ev.onEnter = OnMove;
    }

    /// <summary>
    /// Marks the board the screen is viewing and the board equipped for the board's type
    /// (1 single, 2 double).
    /// </summary>
    public void Init(Screen_equip_ui_handler root, TableEquiplnfo.EquipInfo info)
    {
        mRoot = root;
        mId = info.mEquipId;

        int viewedId = info.mEquipType == ClientTable.Eequipment.Skates ? mRoot.ClickID_Single : mRoot.ClickID_Double;
        int equippedId = info.mEquipType == ClientTable.Eequipment.Skates ? GameDataManager.instance.CurrentSingleEquipId : GameDataManager.instance.CurrentDoubleEquipId;
        mSelect.gameObject.SetActive(mId == viewedId);
        mSelect_Text.gameObject.SetActive(mId == equippedId);
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    /// <summary>
    /// UpdateEquip clears every highlight of the list, so this board's highlight is set after it.
    /// </summary>
    void OnClick(PointerEventData eventData, UI_Event ev)
    {
        mRoot.UpdateEquip(mId);
        mSelect.gameObject.SetActive(true);
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
    }
}
