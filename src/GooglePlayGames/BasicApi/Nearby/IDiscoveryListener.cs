namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// A listener for events which arise when advertising this endpoint
	/// within Nearby Connections.
	/// </summary>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Event raised when the advertised endpoint is discovered.
		/// </summary>
		/// <param name="discoveredEndpoint">The endpoint which was found.</param>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Event raised when the advertised endpoint is no longer being
		/// discovered.
		/// </summary>
		/// <param name="lostEndpointId">The id of endpoint which was lost.</param>
		void OnEndpointLost(string lostEndpointId);
	}
}
