namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Receives callbacks when new Google Nearby endpoints are discovered
    /// or ones already discovered are lost.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Raised when a nearby endpoint is found.
        /// </summary>
        void OnEndpointFound (EndpointDetails discoveredEndpoint); 

        /// <summary>
        /// Raised when an endpoint can no longer be seen.
        /// </summary>
        void OnEndpointLost (string lostEndpointId);
    }
}
