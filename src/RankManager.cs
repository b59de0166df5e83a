/*
 * Holds leaderboard state for two modes and relays leaderboard requests and UI signals.
 * GetLeaderboard and GetFBLeaderboard send a level to GameNetwork, and the Facebook variant adds
 * every friend id. Update, Show and Hide post null-payload messages on ObjMsgCenter. The public
 * rank fields at the end are plain storage that this class never writes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankData 
{
    public RankManager.ERankType mType;
	public string mUid;
	public string mName;
	public int mRank;
	public bool mSelf;
	public int mLeagueScore;
}

public class FBModeRankData
{
	public string mName;
	public int mRankChange;
	public int mRank;
	public int mLeagueScore;
}

public class RankManager : BaseDataManager {
	public enum ERankLevel
	{
		eNone,
		eHolyMountain,
		eHiphopLand,
		eRobotPlanet,
		eMoonLand,
		eMysteryValley,
		eToyWorld,
	}

    public enum ERankType
    {
		eNone,
		eTimeMode,
		eScoreMode,
		eFBFriend,
    }

    public enum eResult
    {
        eOK,
        eWaiting,
        eFail,
	}

    /// <summary>
    /// Current selection; it starts on time mode and on the first level after eNone.
    /// </summary>
    public ERankType mRankType = ERankType.eTimeMode;
	public ERankLevel mRankLevel = ERankLevel.eHolyMountain;
	public static string MEG_SHOW_LEADERBOARD 					= "msg_show_leaderboard";
	public static string MEG_HIDE_LEADERBOARD 					= "msg_hide_leaderboard";

	public static string MEG_UPDATE_LEADERBOARD 				= "msg_update_leaderboard";

	private static RankManager 		s_instance;
	private static ObjMsgCenter 	msgCenter;
	public static RankManager instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance = new RankManager();
				msgCenter = ObjMsgCenter.instance;
			}
			return s_instance;
		}
	}

	/// <summary>
	/// The level goes through unchanged as an int, and the second argument is always 0 in both
	/// requests.
	/// </summary>
	public void GetLeaderboard(int _level)
	{
        GameNetwork.RequestLeaderboardData(_level, 0);
    }

	public void GetFBLeaderboard(int _level)
	{
		GameNetwork.RequestFBLeaderboardData(_level, 0, FacebookUnityPlugin.GetAllFacebookFriendsID());
	}

	public override void Reset()
	{
		Debug.LogError("Reset leader");
	}

	public void UpdateLeaderboard()
	{
		msgCenter.Notify(MEG_UPDATE_LEADERBOARD,null);
	}

	public void ShowLeaderboard()
	{
		msgCenter.Notify(MEG_SHOW_LEADERBOARD,null);
	}

	public void HideLeaderboard()
	{
		msgCenter.Notify(MEG_HIDE_LEADERBOARD,null);
	}


	/// <summary>
	/// Own entry per mode, kept beside the full lists and the top-player lists; all start null, and
	/// nothing in this class assigns them.
	/// </summary>
	public RankData mCurRankRepData_TimeMode;
	public RankData mCurRankRepData_HighScore;

	public List<RankData> mRankData_TimeMode_List;
    public List<RankData> mRankData_HighScore_List;

    public List<TopRankData> mRankData_TimeMode_TopPlayer;
	public List<TopRankData> mRankData_HighScore_TopPlayer;
}
