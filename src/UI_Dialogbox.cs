using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// Achievement dialog at the end of a run, found by GameController under the name "UI_Dialogbox".
/// It lists the achievements this run completed for the first time, and OK moves the run on to its
/// result.
/// </summary>
public class UI_Dialogbox : MonoBehaviour, IObserver
{
    public Text mInfo;
    public Button mBtn_Ok;

    private ObjMsgCenter msgCenter;

    /// <summary>
    /// Registered in Awake, because GameController deactivates this dialog in its Start.
    /// </summary>
    void Awake()
    {
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);

        mBtn_Ok.onClick.AddListener(OnClickOk);
        UI_Event ev = UI_Event.Get(mBtn_Ok);
        ev.onEnter = OnMove;
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    /// <summary>
    /// One line for each achievement: its title and the coins it pays.
    /// </summary>
    public void InfoUpdate(object data, string msgName)
    {
        if (msgName == GameDataManager.MSG_GAME_END_SHOW_ACHIEVEMENT)
        {
            List<AchievementData> list = (List<AchievementData>)data;
            string text = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                TableAchievementlnfo.AchievementInfo achInfo = ClientTableDataManager.Instance.GetAchievement(list[i].mAchId);
                if (i > 0)
                {
                    text += "\n";
                }
                text += TextManager.GetInstance().GetText(achInfo.mAchTitle) + " +" + achInfo.mBonus;
            }
            mInfo.text = text;
        }
    }

    void OnClickOk()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        GameController.Static.GameComplete();
    }

    void OnDestroy()
    {
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }
}
