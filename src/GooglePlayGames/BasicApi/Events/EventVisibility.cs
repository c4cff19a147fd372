namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Event visibility.
	/// </summary>
	/// <remarks>
	/// Represents the visibility of an event: hidden or revealed.
	/// Hidden events are not shown to players unless they explicitly
	/// search for the event by visiting the events section of the Games
	/// app.
	/// </remarks>
	public enum EventVisibility
	{
		/// <summary>
		/// The event is hidden.
		/// </summary>
		Hidden = 1,

		/// <summary>
		/// The event is revealed.
		/// </summary>
		Revealed = 2,
	}
}
