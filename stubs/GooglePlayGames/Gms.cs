// Stand-in for the Google Play services Java bindings (Com.Google.Android.Gms) that src/Com names (declarations only).
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }

    public class Status
    {
    }

    // The result interfaces are declared in src/Com, so R carries no constraint here.
    public class PendingResult<R>
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
