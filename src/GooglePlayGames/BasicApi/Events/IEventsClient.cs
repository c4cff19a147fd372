namespace GooglePlayGames.BasicApi.Events
{
	using System;
	using System.Collections.Generic;

    /// <summary>
    /// Events client. This object handles all communication and data management
	/// associated with events as well as provides an API for accessing the
	/// lists of owned events.
    /// </summary>
    /// <remarks>
    /// <para>Only call methods on this object after authenticating with the service.</para>
    /// <para>Events are defined within the app's settings, from the Developers
	/// Console. They must be incremented on the client. Once obtained, call
	/// the IncrementEvent() methods of this object to record progress for a
	/// specific event.</para>
    /// </remarks>
    public interface IEventsClient
    {
        /// <summary>
        /// Increments the event.
        /// </summary>
        /// <param name="eventId">The identifier for the event.</param>
        /// <param name="stepsToIncrement">The number of steps to increment</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);

        /// <summary>
        /// Fetchs all events
        /// </summary>
        /// <param name="source">The source to use when fetching
        /// from this client.</param>
        /// <param name="callback">The Callback invoked after fetch completes.
        /// Returns the status of the operation and the list of events.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetch the event with the specified event identifier.
        /// </summary>
        /// <param name="source">The source to use when fetching
        /// from this client.</param>
        /// <param name="eventId">The identifier of the event to fetch.</param>
        /// <param name="callback">The Callback invoked after fetchcompletes.
        /// Returns the status of the operation and the event object.</param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);
    }
}
