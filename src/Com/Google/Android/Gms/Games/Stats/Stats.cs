/*
 * Declares a stats service whose loadPlayerStats takes a GoogleApiClient and a flag and returns a
 * pending result. It also declares a Result subtype that exposes the loaded PlayerStats.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject > loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1 ,  bool arg_bool_2 );
    }
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        global::GooglePlayGames.BasicApi.PlayerStats getPlayerStats();
    }
}
