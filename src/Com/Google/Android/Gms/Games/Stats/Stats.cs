/*
 * Declares a stats interface whose loadPlayerStats takes an API client and a bool and returns a
 * pending result, and a result interface that adds getPlayerStats to Result.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	 public interface Stats
	{
		Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
namespace Com.Google.Android.Gms.Games.Stats
{
	 public interface Stats_LoadPlayerStatsResult : 
		Com.Google.Android.Gms.Common.Api.Result
	{
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
