/*
 * Connects the challenge player list to the network and to the UI. Get methods ask GameNetwork for
 * a list, either by a numeric type or by Facebook friend ids. Update, Show, Hide and the position
 * methods broadcast on ObjMsgCenter. On the Facebook path, GetFBPlayerList first has the plugin
 * fetch friend data, and only its callback sends the request. Lists are not stored here: the two
 * Update methods hand the given list straight to listeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjChallengePlayerInfo {
	public string mId;
	public string mName;
	public string mAvatar;
	public bool mFlag;
	public int mWinCounter;
	public int mLoseCounter;
}

public class PlayerListManager : BaseDataManager {
	public static string MEG_SHOW_PLAYER_LIST 			= "msg_show_player_list";
	public static string MEG_HIDE_PLAYER_LIST 			= "msg_hide_player_list";
	public static string MEG_RESET_PLAYER_LIST_POS 		= "msg_reset_player_list_pos";
	public static string MEG_RECOVER_PLAYER_LIST_POS 	= "msg_recover_player_list_pos";
	public static string MEG_UPDATE_PLAYER_LIST 		= "msg_update_player_list";
	public static string MEG_UPDATE_FB_PLAYER_LIST 		= "msg_update_fb_player_list";

	private static PlayerListManager s_instance;
	private static ObjMsgCenter msgCenter;
	public static PlayerListManager instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance  = new PlayerListManager();
				msgCenter = ObjMsgCenter.instance;
			}
			return s_instance;
		}
	}

	public override void Reset()
	{
		Debug.LogError("Reset leader");
	}

	public void GetPlayerList(int _type)
	{
		GameNetwork.RequestMatchChallengeList(_type);
	}

	/// <summary>
	/// Sends the Facebook list request with a fixed one-entry id list rather than the player's
	/// friends.
	/// </summary>
	public void GetFBPlayerListTest()
	{
		List<string> list = new List<string>() {"100000000000001"};
		GameNetwork.RequestFBMatchChallengeList(list);
	}

	public void GetFBPlayerList()
	{
		FacebookUnityPlugin.RequestFriendInfos(FBFriendCallBack);
	}

	/// <summary>
	/// Passed to RequestFriendInfos as its callback, so the list request goes out only after that
	/// call reports back, carrying every Facebook friend id.
	/// </summary>
	private void FBFriendCallBack()
	{
		GameNetwork.RequestFBMatchChallengeList(FacebookUnityPlugin.GetAllFacebookFriendsID());
	}

	public void UpdateFBPlayerList(List<ObjChallengePlayerInfo> _list)
	{
		msgCenter.Notify(MEG_UPDATE_FB_PLAYER_LIST,_list);
	}

	public void UpdatePlayerList(List<ObjChallengePlayerInfo> _list)
	{
		msgCenter.Notify(MEG_UPDATE_PLAYER_LIST,_list);
	}

	public void ShowPlayerList()
	{
		msgCenter.Notify(MEG_SHOW_PLAYER_LIST,null);
	}

	public void HidePlayerList()
	{
		msgCenter.Notify(MEG_HIDE_PLAYER_LIST,null);
	}

	public void ResetPosPlayerList()
	{
		msgCenter.Notify(MEG_RESET_PLAYER_LIST_POS,null);
	}

	public void RecoverPosPlayerList()
	{
		msgCenter.Notify(MEG_RECOVER_PLAYER_LIST_POS,null);
	}
}
