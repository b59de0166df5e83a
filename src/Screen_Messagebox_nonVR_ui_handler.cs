/*
 * Drives a popup with an info text and a Back button from message-center notifications. The show
 * message stores the MessageboxInfo, moves the box to y 17 and sets CheckQuitVR. The hide message
 * moves it to y -50. The event message runs the stored callback. Back hides the box itself, clears
 * CheckQuitVR and goes to the login or main UI, depending on the Facebook login state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Screen_Messagebox_nonVR_ui_handler : MonoBehaviour
	,IObserver
{
    public Text mInfo;
    public Button mBtn_Back;

    private MessageboxInfo mMessageInfo;

    private ObjMsgCenter msgCenter;


    // Use this for initialization
    void Awake()
    {
        // Awake runs before any Start, so messages sent from other objects' Start methods still
        // reach this box.
        InitDatamodel();
        UI_Event _ev = UI_Event.Get(mBtn_Back);
        _ev.onEnter = OnMove;

        mBtn_Back.onClick.AddListener(OnClickBack);
    }


    void OnMove(UnityEngine.EventSystems.PointerEventData eventData, UI_Event ev)
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_HOVER);
    }

    public void InfoUpdate(object data, string msgName) {
        if (msgName == MessageboxManager.MEG_SHOW_NON_VR_MESSAGEBOX)
        {
            // The stored info is kept until the next show, so a later event message can run its
            // mEvent.
            mMessageInfo = data as MessageboxInfo;
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, 17.0f, this.transform.localPosition.z);
            // CheckQuitVR stays true until OnClickBack resets it, because the hide message leaves
            // it unchanged.
            UI_Controller.Static.CheckQuitVR = true;
            SoundController.mSoundEffect.Play(SoundID.UI_MENU_POPOUT);
        }

        if (msgName == MessageboxManager.MEG_HIDE_NON_VR_MESSAGEBOX)
        {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, -50.0f, this.transform.localPosition.z);
        }

        if( MessageboxManager.MEG_EVENT_NON_VR_MESSAGEBOX == msgName )
        {
            // An event message that arrives before any show, or with no callback set, does
            // nothing.
            if ( mMessageInfo != null )
                if ( mMessageInfo.mEvent != null )
                    mMessageInfo.mEvent();
                    
        }
    }

    void InitDatamodel()
    {
        msgCenter = ObjMsgCenter.instance;
        msgCenter.Registe(this);
    }

    void OnDestroy()
    {
        if (msgCenter != null)
        {
            msgCenter.UnRegiste(this);
        }
    }

    void OnClickBack()
    {
        SoundController.mSoundEffect.Play(SoundID.UI_MENU_SELECT_FAILURE);

        // Back hides the box directly, at the same y -50, and does not go through the hide
        // message.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, -50.0f, this.transform.localPosition.z);

	    UI_Controller.Static.CheckQuitVR = false;

		// The login UI is hidden in both branches. If not logged in, the login UI is shown again;
		// otherwise the main UI is shown.
		if( FacebookUnityPlugin.IsLogin() == false )
		{
			UIManager.instance.HideLoginUI();
			UIManager.instance.ShowLoginUI();
		}
		else
		{
            UIManager.instance.HideLoginUI();
			UIManager.instance.ShowMainUI();
        }
    }


}
