using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// One opponent row of the player list: name, wins, losses and, among Facebook friends, the
/// friend's picture. A click hides the list and asks whether to challenge that player (eType.PvP).
/// </summary>
public class UI_PlayerList_Item : MonoBehaviour
{
    public Text mTxt_Name;
    public Text mTxt_Win;
    public Text mTxt_Lose;
    public RawImage mPlayerImage;
    public Button mBtn_Challenge;

    private ObjChallengePlayerInfo mInfo;

    void Start()
    {
        UI_Event e = UI_Event.Get(mBtn_Challenge);
        e.onEnter = OnMove;

        mBtn_Challenge.onClick.AddListener(OnClickItem);
    }

    private void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InitItem(bool _isFB, ObjChallengePlayerInfo _info)
    {
        mInfo = _info;
        mTxt_Name.text = _info.mName;
        mTxt_Win.text = _info.mWinCounter.ToString();
        mTxt_Lose.text = _info.mLoseCounter.ToString();

        // Pictures are shown for Facebook friends only.
        mPlayerImage.gameObject.SetActive(_isFB);
        if (_isFB && !string.IsNullOrEmpty(_info.mAvatar))
        {
            if (FBFaceManager.instance.DownloadFace(_info.mAvatar))
            {
                StartCoroutine(LoadImg(_info.mAvatar));
            }
            else
            {
                FBFaceManager.instance.UpdateFBIcon(mPlayerImage, _info.mAvatar);
            }
        }
    }

    IEnumerator LoadImg(string _url)
    {
        WWW www = new WWW(_url);
        yield return www;
        if (www.isDone)
        {
            FBFaceManager.instance.CacheTheImage(_url, www.texture);
            // The row may show another player by now.
            if (mInfo.mAvatar == _url)
            {
                FBFaceManager.instance.UpdateFBIcon(mPlayerImage, _url);
            }
        }
    }

    /// <summary>
    /// Yes starts the challenge against mId; No and OK show the list again.
    /// </summary>
    private void OnClickItem()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        PlayerListManager.instance.HidePlayerList();

        MessageboxInfo info = new MessageboxInfo();
        info.mId = mInfo.mId;
        info.mInfo = StringFormatter.Format(TextManager.GetInstance().GetText(77), mInfo.mName);
        info.mStyle = eStyle.YesNo;
        info.mType = eType.PvP;
        MessageboxManager.instance.ShowMessagebox(info);
    }
}
