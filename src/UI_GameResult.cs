using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// End screen of a run, found by GameController under the name "UI_GameResult". It shows the result
/// that GameDataManager posts when the run ends, and its button goes back to the menu.
/// </summary>
public class UI_GameResult : MonoBehaviour, IObserver
{
    public Text mScore;
    public Text mTime;
    public Text mReward;
    public Text mStar;
    public Button mBtn_Back;

    private ObjMsgCenter msgCenter;

    /// <summary>
    /// Registered in Awake, because GameController deactivates this screen in its Start and shows it
    /// again only when the run completes.
    /// </summary>
    void Awake()
    {
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);

        mBtn_Back.onClick.AddListener(OnClickBack);
        UI_Event ev = UI_Event.Get(mBtn_Back);
        ev.onEnter = OnMove;
    }

    void OnMove(PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InfoUpdate(object data, string msgName)
    {
        if (msgName == GameDataManager.MSG_GAME_END_SHOW_RESULT)
        {
            ObjGameResultInfo info = (ObjGameResultInfo)data;
            mScore.text = info.mScore.ToString();
            mTime.text = Utils.TimeSecondToString(info.mTimeSecond);
            mReward.text = info.mReward.ToString();
            mStar.text = info.mStar.ToString();
        }
    }

    /// <summary>
    /// Back to the menu the way the in-game purchase dialog leaves a run: the scene reloads as the
    /// menu and the run's state is cleared for the next run.
    /// </summary>
    void OnClickBack()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_SUCCESS);
        GameController.Static.OnLoading();
        GameDataManager.instance.Reset();
    }

    void OnDestroy()
    {
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }
}
