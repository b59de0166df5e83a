/*
 * Turns message box requests into broadcasts on the shared ObjMsgCenter. Each Show method posts a
 * MessageboxInfo under its own message key, and each Hide, Event or Dis method posts a key with a
 * null payload. The manager keeps no record of which boxes are open, so pairing a show with its
 * hide is left to callers and listeners. It is a lazily created singleton that fetches the message
 * center in the same step.
 */
using UnityEngine;

using UnityEngine.Events;

/// <summary>
/// Payload carried by the show messages; nothing in this file reads or changes its fields, so
/// listeners get exactly what the caller filled in.
/// </summary>
public class MessageboxInfo
{
	public string mToUid;
	public string mId;
	public string mTitle;
	public string mInfo;
	public bool mShowOk;
	public bool mShowYes;
	public bool mShowNo;
	public eStyle mStyle;
	public eType mType;
	public UnityAction mEvent;
}

public class MessageboxManager : BaseDataManager {
	public static string MEG_SHOW_NON_VR_MESSAGEBOX 		= "msg_show_non_vr_messagebox";
	public static string MEG_EVENT_NON_VR_MESSAGEBOX 		= "msg_event_non_vr_messagebox";
	public static string MEG_HIDE_NON_VR_MESSAGEBOX 		= "msg_hide_non_vr_messagebox";

	public static string MEG_SHOW_BOARD_RESULT_MESSAGEBOX 	= "msg_show_board_result_messagebox";
	public static string MEG_HIDE_BOARD_RESULT_MESSAGEBOX 	= "msg_hide_board_result_messagebox";

	public static string MEG_SHOW_MESSAGEBOX 				= "msg_show_messagebox";
	public static string MEG_HIDE_MESSAGEBOX 				= "msg_hide_messagebox";
	public static string MEG_DIS_MESSAGEBOX 				= "msg_dis_messagebox";

	public static string MEG_SHOW_TUT_COMPLETE_MESSAGEBOX 	= "msg_show_tut_complete_messagebox";

	/// <summary>
	/// msgCenter is assigned only when the instance getter first builds the singleton, so the
	/// Notify calls below rely on the object being reached through instance.
	/// </summary>
	private static MessageboxManager 	s_instance;
	private static ObjMsgCenter 		msgCenter;
	public static MessageboxManager instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance  = new MessageboxManager();
				msgCenter = ObjMsgCenter.instance;
			}
			return s_instance;
		}
	}

	/// <summary>
	/// Only writes an error-level log line; this manager holds no state to clear.
	/// </summary>
	public override void Reset()
	{
		Debug.LogError("Reset messagebox");
	}

	public void ShowBoardResultMessagebox(MessageboxInfo info)
	{
		msgCenter.Notify(MEG_SHOW_BOARD_RESULT_MESSAGEBOX, info);
	}

	public void HideBoardResultMessagebox()
	{
		msgCenter.Notify(MEG_HIDE_BOARD_RESULT_MESSAGEBOX, null);
	}

	public void ShowNonVRMessagebox(MessageboxInfo info)
	{
		msgCenter.Notify(MEG_SHOW_NON_VR_MESSAGEBOX, info);
	}

	public void EventNonVRMessagebox()
	{
		msgCenter.Notify(MEG_EVENT_NON_VR_MESSAGEBOX, null);
	}

	public void HideNonVRMessagebox()
	{
		msgCenter.Notify(MEG_HIDE_NON_VR_MESSAGEBOX, null);
	}

	public void ShowTutorialCompleteMessagebox(MessageboxInfo info)
	{
		msgCenter.Notify(MEG_SHOW_TUT_COMPLETE_MESSAGEBOX, info);
	}

	public void ShowMessagebox(MessageboxInfo info)
	{
		msgCenter.Notify(MEG_SHOW_MESSAGEBOX, info);
	}

	public void HideMessagebox()
	{
		msgCenter.Notify(MEG_HIDE_MESSAGEBOX, null);
	}

	public void DisMessagebox()
	{
		msgCenter.Notify(MEG_DIS_MESSAGEBOX, null);
	}

}
