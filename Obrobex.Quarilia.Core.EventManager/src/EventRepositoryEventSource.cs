/*
 * Second trace source, for the repository layer. It uses the same shared-instance pattern and
 * payload shape as the manager source, but with its own name and ids 3021 to 3033, so the two
 * layers can be enabled and filtered separately. Beyond the manager's set it adds an Error event,
 * 3023, for an unreachable store. Levels follow the same split: Error for failures, Verbose for
 * Initiated and Informational for Completed.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Diagnostics.Tracing;


namespace Obrobex.Quarilia.Core.EventManager
{
    /// <summary>
    /// EventSource derives its provider id from this name, so it must differ from the manager
    /// source's name.
    /// </summary>
    [EventSource(Name = "Event Repository Event Source")]
    public class EventRepositoryEventSource : EventSource
    {
        /// <summary>
        /// A single instance shared by every caller through Log.
        /// </summary>
        private static readonly EventRepositoryEventSource instance = new EventRepositoryEventSource();
        public static EventRepositoryEventSource Log
        {
            get { return instance; }
        }

        [Event(3021, Level = EventLevel.Error, Message = "DuplicateEventException")]
        public void DuplicateEventExceptionLog(string userId, string eventDetails, string tenantId)
        {
            // The id here is what ties this WriteEvent call to the attribute above it, so changing
            // one requires changing the other.
            WriteEvent(3021, userId, eventDetails, tenantId);
        }

        [Event(3022, Level = EventLevel.Error, Message = "EventNotFoundException")]
        public void EventNotFoundExceptionLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3022, userId, eventDetails, tenantId);
        }

        /// <summary>
        /// Error level, so listeners enabled at any level see it. The message text equals the
        /// resource key in Constants but is a separate literal, so the two must change together.
        /// </summary>
        [Event(3023, Level = EventLevel.Error, Message = "EventRepositoryNotAccessibleException")]
        public void EventRepositoryNotAccessibleLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3023, userId, eventDetails, tenantId);
        }

        /// <summary>
        /// Each Initiated and Completed pair shares a payload, except for the count, which only the
        /// two Get Completed events carry.
        /// </summary>
        [Event(3024, Level = EventLevel.Verbose, Message = "AddEventInitiated")]
        public void AddEventInitiatedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3024, userId, eventDetails, tenantId);
        }

        [Event(3025, Level = EventLevel.Informational, Message = "AddEventCompleted")]
        public void AddEventCompletedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3025, userId, eventDetails, tenantId);
        }

        [Event(3026, Level = EventLevel.Verbose, Message = "GetEventInitiated")]
        public void GetEventInitiatedLog(string userId, string searchParameters,string tenantId)
        {
            WriteEvent(3026, userId, searchParameters, tenantId);
        }

        [Event(3027, Level = EventLevel.Informational, Message = "GetEventCompleted")]
        public void GetEventCompletedLog(string userId, string searchParameters, string count, string tenantId)
        {
            // Four string arguments go through the object-array WriteEvent overload, which
            // allocates an array per call; three go through the typed string overload.
            WriteEvent(3027, userId, searchParameters, count, tenantId);
        }

        [Event(3028, Level = EventLevel.Verbose, Message = "GetNotificationEnabledEventInitiated")]
        public void GetNotificationEnabledEventInitiatedLog(string userId, string searchParameters, string tenantId)
        {
            WriteEvent(3028, userId, searchParameters, tenantId);
        }

        [Event(3029, Level = EventLevel.Informational, Message = "GetNotificationEnabledEventCompleted")]
        public void GetNotificationEnabledEventCompletedLog(string userId, string eventDetails, string count, string tenantId)
        {
            WriteEvent(3029, userId, eventDetails, count, tenantId);
        }

        [Event(3030, Level = EventLevel.Verbose, Message = "EnableNotificationsEventInitiated")]
        public void EnableNotificationsInitiatedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3030, userId, eventDetails, tenantId);
        }

        [Event(3031, Level = EventLevel.Informational, Message = "EnableNotificationsEventCompleted")]
        public void EnableNotificationsCompletedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3031, userId, eventDetails, tenantId);
        }

        [Event(3032, Level = EventLevel.Verbose, Message = "DisableNotificationsEventInitiated")]
        public void DisableNotificationsInitiatedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3032, userId, eventDetails, tenantId);
        }

        [Event(3033, Level = EventLevel.Informational, Message = "DisableNotificationsEventCompleted")]
        public void DisableNotificationsCompletedLog(string userId, string eventDetails, string tenantId)
        {
            WriteEvent(3033, userId, eventDetails, tenantId);
        }
    }
}
