/*
 * Trace source for the manager layer, exposed as one shared instance through Log. Each method
 * writes one event whose id, from 3001 to 3012, matches its Event attribute. Exception events are
 * Error level, Initiated events are Verbose and Completed events are Informational, so a listener
 * enabled at Informational sees completions and errors but not starts. Payloads are the caller's
 * user name, a text form of the event or search, an optional count and the tenant id, all as
 * strings.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Diagnostics.Tracing;


namespace Obrobex.Quarilia.Core.EventManager
{
    /// <summary>
    /// Trace sessions enable this source by this exact name.
    /// </summary>
    [EventSource(Name = "Event Manager Event Source")]
    public class EventManagerEventSource : EventSource
    {
        /// <summary>
        /// Created once when the type loads and reused by every caller through Log.
        /// </summary>
        private static readonly EventManagerEventSource instance = new EventManagerEventSource();
        public static EventManagerEventSource Log
        {
            get { return instance; }
        }

        /// <summary>
        /// The id passed to WriteEvent must equal the attribute's id, because EventSource pairs
        /// each written event with this method's manifest entry by that id.
        /// </summary>
        [Event(3001, Level = EventLevel.Error, Message = "DuplicateEventException")]
        public void DuplicateEventExceptionLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3001, userId, eventDetails, tenantId);
        }

        [Event(3002, Level = EventLevel.Error, Message = "EventNotFoundException")]
        public void EventNotFoundExceptionLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3002, userId, eventDetails, tenantId);
        }

        /// <summary>
        /// EventManager writes this before calling the repository, so it appears even when that
        /// call then fails.
        /// </summary>
        [Event(3003, Level = EventLevel.Verbose, Message = "AddEventInitiated")]
        public void AddEventInitiatedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3003, userId, eventDetails, tenantId);
        }

        /// <summary>
        /// Written only after the repository call returns without throwing.
        /// </summary>
        [Event(3004, Level = EventLevel.Informational, Message = "AddEventCompleted")]
        public void AddEventCompletedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3004, userId, eventDetails, tenantId);
        }

        [Event(3005, Level = EventLevel.Verbose, Message = "GetEventInitiated")]
        public void GetEventInitiatedLog(string userId, string searchParameters, string tenantId)
        {
            WriteEvent(3005, userId, searchParameters, tenantId);
        }

        [Event(3006, Level = EventLevel.Informational, Message = "GetEventCompleted")]
        public void GetEventCompletedLog(string userId, string searchParameters,string count,string tenantId)
        {
            // With four strings this call goes through WriteEvent's object-array overload; the
            // count arrives already converted to text.
            WriteEvent(3006, userId, searchParameters,count,tenantId);
        }

        [Event(3007, Level = EventLevel.Verbose, Message = "GetNotificationEnabledEventInitiated")]
        public void GetNotificationEnabledEventInitiatedLog(string userId, string searchParameters, string tenantId)
        {
            WriteEvent(3007, userId, searchParameters, tenantId);
        }

        [Event(3008, Level = EventLevel.Informational, Message = "GetNotificationEnabledEventCompleted")]
        public void GetNotificationEnabledEventCompletedLog(string userId, string eventDetails, string count, string tenantId)
        {
            WriteEvent(3008, userId, eventDetails, count, tenantId);
        }

        [Event(3009, Level = EventLevel.Verbose, Message = "EnableNotificationsEventInitiated")]
        public void EnableNotificationsInitiatedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3009, userId, eventDetails, tenantId);
        }

        [Event(3010, Level = EventLevel.Informational, Message = "EnableNotificationsEventCompleted")]
        public void EnableNotificationsCompletedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3010, userId, eventDetails, tenantId);
        }

        [Event(3011, Level = EventLevel.Verbose, Message = "DisableNotificationsEventInitiated")]
        public void DisableNotificationsInitiatedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3011, userId, eventDetails, tenantId);
        }

        [Event(3012, Level = EventLevel.Informational, Message = "DisableNotificationsEventCompleted")]
        public void DisableNotificationsCompletedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3012, userId, eventDetails, tenantId);
        } 
    }
}
