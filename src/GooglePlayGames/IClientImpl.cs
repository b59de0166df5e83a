using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using GooglePlayGames.OurUtils;


namespace GooglePlayGames
{
    /// <summary>
    /// Interface for the platform-specific implementation.
    /// </summary>
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// The result arrives through callback, paired with a CommonStatusCodes status, rather than
        /// as a return value.
        /// </summary>
        void GetPlayerStats(System.IntPtr apiClientPtr,
            System.Action<CommonStatusCodes, PlayerStats> callback);

        /// <summary>
        /// apiClient is an IntPtr native handle, not a managed client object.
        /// </summary>
        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
    }

    /// <summary>
    /// Reports the progress of an achievement and returns the outcome to the callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
