namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Event visibility declaring if the event should be visible to the user.
    /// This is useful if you want to put away older events that a player
    /// doesn't need to care about anymore. An event's visibility may be
    /// set to REVEALED in the developer console.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden and should not be displayed to the user.
        /// </summary>
        Hidden = 1,
        /// <summary>
        /// The event is revealed. This should be displayed for more information.
        /// </summary>
        Revealed = 2
    }

    /// <summary>
    /// Interface for the Events service.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetches all events for the current player.
        /// </summary>
        /// <param name="source">Where the data is read from.</param>
        /// <param name="callback">Callback receiving the status and the list of events.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches the event with the given id.
        /// </summary>
        /// <param name="source">Where the data is read from.</param>
        /// <param name="eventId">The id of the event.</param>
        /// <param name="callback">Callback receiving the status and the event.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event with the given id.
        /// </summary>
        /// <param name="eventId">The id of the event.</param>
        /// <param name="stepsToIncrement">The number of steps to add.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
