using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One skin in the skin list of a character. A click previews that skin on the skin screen.
/// </summary>
public class UI_Skin_Item : MonoBehaviour
{
    /// <summary>
    /// Highlight of the skin being previewed.
    /// </summary>
    public Image mSelect;
    /// <summary>
    /// "Selected" marker of the skin in play.
    /// </summary>
    public Text mSelect_Text;
    public GameObject mLock;
    /// <summary>
    /// Price of a locked skin, shown with the lock.
    /// </summary>
    public Text mSkinPrice;

    private Screen_skin_ui_handler mRoot;
    private int mId;
    private int mSkinId;

    public int ID
    {
        get { return mId; }
    }

    public int SkinID
    {
        get { return mSkinId; }
    }

    void Awake()
    {
        UI_Event ev = UI_Event.Get(this);
        ev.onClick = OnClick;
        ev.onEnter = OnMove;
    }

    public void Init(Screen_skin_ui_handler root, int id, int skinId, bool isSelect, bool isLock)
    {
        mRoot = root;
        mId = id;
        mSkinId = skinId;
        mSelect.gameObject.SetActive(isSelect);
        mLock.SetActive(isLock);
        mSkinPrice.gameObject.SetActive(isLock);
        mSkinPrice.text = ClientTableDataManager.Instance.GetSkinInfo(mId, mSkinId).mPrice.ToString();
        mSelect_Text.gameObject.SetActive(mId == (int)GameDataManager.instance.CurrentPlayerId && mSkinId == GameDataManager.instance.CurrentPlayerSkinId);
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    void OnClick(PointerEventData eventData, UI_Event ev)
    {
        mRoot.UpdateUIEffctList(true);
        mSelect.gameObject.SetActive(true);
        mRoot.InitCharacter(mId, mSkinId);
    }
}
