namespace GooglePlayGames.BasicApi.Nearby
{

	/// <summary>
	/// A listener for events which arise within Nearby Connections.
	/// </summary>
	public interface IMessageListener
	{
		/// <summary>
		/// Event raised when a message is received from nearby endpoints.
		/// </summary>
		/// <param name="remoteEndpointId">ID of the endpoint who sent this message.</param>
		/// <param name="data">The received data, in the form of a byte array.</param>
		/// <param name="isReliableMessage">
		/// If set to <c>true</c> is a reliable message, otherwise the message is unreliable.
		/// </param>
		void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

		/// <summary>
		/// Event raised when a remote endpoint is disconnected.
		/// </summary>
		/// <param name="remoteEndpointId">ID of the endpoint which was disconnected.</param>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
 	}
}
