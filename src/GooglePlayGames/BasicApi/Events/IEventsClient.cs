using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Visiblity options for events.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// Event is visible.
        /// </summary>
        Revealed = 2,

        /// <summary>
        /// Event is hidden.
        /// </summary>
        Hidden = 1
    }

    /// <summary>
    /// Events client interface.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetchs all events.  Callback contains return status and list of IEvents.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="callback">Callback.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetchs a specific event.  callback returns a status and an IEvent.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Callback.</param>
        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event.
        /// </summary>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="stepsToIncrement">Steps to increment.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
