using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Receives callbacks when ongoing Google Nearby based connections with
    /// other players receive messages.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Raised when a message is received.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">Data.</param>
        /// <param name="isReliableMessage">If set to <c>true</c> is reliable message.</param>
        void OnMessageReceived (string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Raised when a remote endpoint disconnects or otherwise
        /// can no longer communicate with the client.
        /// </summary>
        void OnRemoteEndpointDisconnected (string remoteEndpointId);
    }
}
