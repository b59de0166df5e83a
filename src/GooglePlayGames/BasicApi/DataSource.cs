using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Data source determines where data will be read from when reading from cloud save or
    /// event data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read data from cache or network, depending on what's available (and
        /// depending also on how much time has passed since the data was cached).
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// Read data from the network only.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
