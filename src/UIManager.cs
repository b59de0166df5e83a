/*
 * Turns UI show and hide requests into named broadcasts through the shared ObjMsgCenter singleton.
 * Each public method passes one of the string constants below to Notify, which hands it to every
 * registered observer's InfoUpdate as the second argument. Only UpdateAchievement sends data; the
 * rest send null. The instance getter creates this singleton and, in the same step, caches the
 * message center that every notify method uses, so instance must be read before any notify method
 * runs.
 */
using UnityEngine;

public class UIManager : BaseDataManager {
    /// <summary>
    /// These are public static fields, not constants, so reassigning one changes the name sent and
    /// breaks observers still matching the old text.
    /// </summary>
    public static string MEG_SHOW_CONNCTING = "msg_show_connecting";
    public static string MEG_HIDE_CONNCTING = "msg_hide_connecting";
    public static string MEG_HIDE_CHAR_LIST = "msg_hide_character_list";
    public static string MEG_SHOW_CHAR_LIST = "msg_show_character_list";
	public static string MEG_HIDE_EQUIP_LIST = "msg_hide_equip_list";
	public static string MEG_SHOW_EQUIP_LIST = "msg_show_equip_list";
    public static string MEG_HIDE_SKIN_LIST = "msg_hide_skin_list";
    public static string MEG_SHOW_SKIN_LIST = "msg_show_skin_list";
    public static string MEG_SHOW_MODE_LIST = "msg_show_mode_list";
    public static string MEG_HIDE_MODE_LIST = "msg_hide_mode_list";
	public static string MEG_SHOW_LOADING = "msg_show_loading";
	public static string MEG_HIDE_LOADING = "msg_hide_loading";
    public static string MEG_SHOW_BOARD_PLAYING_UI = "msg_show_board_playing_ui";
    public static string MEG_BOARD_GIVE_UO_CONFIRM = "msg_board_give_up_confirm";
	public static string MEG_HIDE_LOGIN = "msg_hide_login";
	public static string MEG_SHOW_LOGIN = "msg_show_login";
    public static string MEG_HIDE_SETTING = "msg_hide_setting";
    public static string MEG_SHOW_SETTING = "msg_show_setting";

    public static string MEG_HIDE_MAIN_UI = "msg_hide_main_ui";
    public static string MEG_SHOW_MAIN_UI = "msg_show_main_ui";

    public static string MEG_HIDE_RETURN_UI = "msg_hide_return_ui";
    public static string MEG_SHOW_RETURN_BTN = "msg_show_return_btn";
    public static string MEG_HIDE_RETURN_BTN = "msg_hide_return_btn";

    /// <summary>
    /// The only name broadcast with a payload: the map id, boxed as an int.
    /// </summary>
    public static string MEG_UPDATE_ACHIEVEMENT = "msg_update_achievement_list";

    public static string MEG_FB_TIME = "msg_facebook_time";
    public static string MEG_FB_TIME_HIDE = "msg_facebook_time_hide";



    public static string MEG_SHOW_DEMO_UI = "msg_show_demo_ui";
    public static string MEG_HIDE_DEMO_UI = "msg_hide_demo_ui";

    private static UIManager s_instance;

    private bool mIsBoard = false;

    /// <summary>
    /// Assigned only when the instance getter first creates s_instance.
    /// </summary>
    private static ObjMsgCenter msgCenter;

    /// <summary>
    /// Building one directly leaves both s_instance and msgCenter unset.
    /// </summary>
    public  UIManager ()
	{
		
	}

    /// <summary>
    /// Only stores the flag; setting it broadcasts nothing.
    /// </summary>
    public bool ShowBoard {
        get {
            return mIsBoard;
        }
        set {
            mIsBoard = value;
        }
    }

    public static UIManager instance {
        get {
            if (s_instance == null) {
                // The message center is fetched only here, on first access, and kept for every
                // later call.
                s_instance = new UIManager ();
                msgCenter = ObjMsgCenter.instance;
            }
            return s_instance;
        }
    }


    public override void Reset ()
    {
        // Clears the board flag and nothing else; the log goes out on the error channel.
        mIsBoard = false;
        Debug.LogError ("Reset MainUI");
    }




    public void HideReturnUI()
    {
        // Notify runs observers synchronously in registration order before returning; after
        // UnRegisteAll it logs an error and delivers nothing.
        msgCenter.Notify (MEG_HIDE_RETURN_UI, null);
    }

    public void ShowReturnBtn()
    {
        msgCenter.Notify (MEG_SHOW_RETURN_BTN, null);
    }

    public void HideReturnBtn()
    {
        msgCenter.Notify (MEG_HIDE_RETURN_BTN, null);
    }

	public void HideLoginUI()
	{
		msgCenter.Notify (MEG_HIDE_LOGIN, null);
	}
	
	public void ShowLoginUI()
	{
		msgCenter.Notify (MEG_SHOW_LOGIN, null);
	}


    ///   assist ui
    public void HideCharUI()
    {
        msgCenter.Notify (MEG_HIDE_CHAR_LIST, null);
    }

    public void ShowCharUI()
    {
        msgCenter.Notify (MEG_SHOW_CHAR_LIST, null);
    }

    public void HideSkinUI()
    {
        msgCenter.Notify (MEG_HIDE_SKIN_LIST, null);
    }

    public void ShowSkinUI()
    {
        msgCenter.Notify (MEG_SHOW_SKIN_LIST, null);
    }

    public void HideEquipUI()
    {
        msgCenter.Notify (MEG_HIDE_EQUIP_LIST, null);
    }

    public void ShowEquipUI()
    {
        msgCenter.Notify (MEG_SHOW_EQUIP_LIST, null);
    }

    public void HideModeUI()
    {
        msgCenter.Notify (MEG_HIDE_MODE_LIST, null);
    }

    public void ShowModeUI()
    {
        msgCenter.Notify (MEG_SHOW_MODE_LIST, null);
    }
	
	public void HideSettingUI()
	{
		msgCenter.Notify (MEG_HIDE_SETTING, null);
	}
	
	public void ShowSettingUI()
	{
		msgCenter.Notify (MEG_SHOW_SETTING, null);
	}


	public void HideConnectingUI()
	{
		msgCenter.Notify (MEG_HIDE_CONNCTING, null);
	}
	
	public void ShowConnectingUI()
	{
		msgCenter.Notify (MEG_SHOW_CONNCTING, null);
	}
	
	
	public void HideLoadingUI()
	{
		msgCenter.Notify (MEG_HIDE_LOADING, null);
	}
	
	public void ShowLoadingUI()
	{
		msgCenter.Notify (MEG_SHOW_LOADING, null);
	}



    public void ShowBoardPlayingUI()
    {
        msgCenter.Notify (MEG_SHOW_BOARD_PLAYING_UI, null);
    }

    public void BoardGiveUpConfirm()
    {
        // Logged on the error channel before the broadcast, so it shows up in the console even
        // when no observer reacts.
        Debug.LogError ("--MEG_BOARD_GIVE_UO_CONFIRM---");
        msgCenter.Notify (MEG_BOARD_GIVE_UO_CONFIRM, null);
    }

    public void HideMainUI()
    {
        msgCenter.Notify (MEG_HIDE_MAIN_UI, null);
    }

    public void ShowMainUI()
    {
        msgCenter.Notify (MEG_SHOW_MAIN_UI, null);
    }

    public void UpdateAchievement (int mapID)
    {
        // An observer reading this payload must unbox it as an int, for example (int)_data giving
        // 3 when mapID is 3.
        msgCenter.Notify (MEG_UPDATE_ACHIEVEMENT, mapID);
    }

    public void FBTimer ()
    {
        msgCenter.Notify (MEG_FB_TIME, null);
    }

    public void FBTimerHide ()
    {
        msgCenter.Notify (MEG_FB_TIME_HIDE, null);
    }




    public void HideDemoUI ()
    {
        // Like the other hide and show pairs, this only broadcasts; whether anything hides depends
        // on the observers registered at that moment.
        msgCenter.Notify (MEG_HIDE_DEMO_UI, null);
    }

    public void ShowDemoUI ()
    {
        msgCenter.Notify (MEG_SHOW_DEMO_UI, null);
    }
}
