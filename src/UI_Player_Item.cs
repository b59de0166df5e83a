using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One slot of the character list, holding a character id and the skin shown for it. A click
/// previews that character on the character screen.
/// </summary>
public class UI_Player_Item : MonoBehaviour
{
    /// <summary>
    /// Highlight of the slot being previewed.
    /// </summary>
    public Image mSelect;
    /// <summary>
    /// "Selected" marker of the character and skin in play.
    /// </summary>
    public Text mSelect_Text;
    public GameObject mLock;

    private Screen_character_ui_handler mRoot;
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

    /// <summary>
    /// isSelect marks the slot being previewed, and isLock shows the lock of a character the
    /// player's level does not reach yet.
    /// </summary>
    public void Init(Screen_character_ui_handler root, int id, int skinId, bool isSelect, bool isLock)
    {
        mRoot = root;
        mId = id;
        mSkinId = skinId;
        mSelect.gameObject.SetActive(isSelect);
        mLock.SetActive(isLock);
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
