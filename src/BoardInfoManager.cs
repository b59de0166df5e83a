using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Asks the server for the player's open challenges, hands the list to the board screen by
/// message, keeps it, and shows or hides the board by message.
/// </summary>
public class BoardInfoManager : BaseDataManager {
	public static string MEG_SHOW_BOARD_LIST 		= "msg_show_board_list";
	public static string MEG_HIDE_BOARD_LIST 		= "msg_hide_board_list";
	public static string MEG_UPDATE_BOARD_LIST 		= "msg_update_board_list";

	/// <summary>
	/// Lazily created with the message center, as in the other managers here.
	/// </summary>
	private static BoardInfoManager s_instance;
	private static ObjMsgCenter msgCenter;
	public static BoardInfoManager instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance  = new BoardInfoManager();
				msgCenter = ObjMsgCenter.instance;
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The last list the server gave; null before the first answer.
	/// </summary>
	private List<ObjBoardItemInfo> mBoardList;

	public override void Reset()
	{
		Debug.LogError("Reset board");
	}

	public void GetBoardInfo()
	{
		GameNetwork.RequestBoardList();
	}

	public void UpdateBoardList(List<ObjBoardItemInfo> _list)
	{
		mBoardList = _list;
		msgCenter.Notify(MEG_UPDATE_BOARD_LIST, _list);
	}

	/// <summary>
	/// A new row of a challenge in the kept list takes the place of the old one.
	/// </summary>
	public void UpdateBoardItem(ObjBoardItemInfo _info)
	{
		int _index = mBoardList == null ? -1 : mBoardList.FindIndex(item => item.mId == _info.mId);
		if (_index >= 0)
		{
			mBoardList[_index] = _info;
		}
	}

	public void ShowBoardInfo()
	{
		msgCenter.Notify(MEG_SHOW_BOARD_LIST, null);
	}

	public void HideBoardInfo()
	{
		msgCenter.Notify(MEG_HIDE_BOARD_LIST, null);
	}

	/// <summary>
	/// The row of ChallengeManager's challenge. A challenge being started has no row yet, so it
	/// gives null then, as it does when the row is not in the list.
	/// </summary>
	public ObjBoardItemInfo GetCurrentBoardItemInfo()
	{
		if (mBoardList == null || ChallengeManager.instance.PlayType == ChallengePlayType.eStart)
		{
			return null;
		}
		string _id = ChallengeManager.instance.ChallengeId.ToString();
		return mBoardList.Find(item => item.mId == _id);
	}

	/// <summary>
	/// True when the opponent took a letter in the turn before the current one, that is when they
	/// missed copying the player's last run.
	/// </summary>
	public bool IsOpPreTurnAddScore()
	{
		ObjBoardItemInfo _info = GetCurrentBoardItemInfo();
		if (_info == null || string.IsNullOrEmpty(_info.mLastAddScoreUid))
		{
			return false;
		}
		return _info.mLastAddScoreUid != AccountService.Instance.UId && _info.mLastAddScoreCounter == _info.mCounter - 1;
	}
}
