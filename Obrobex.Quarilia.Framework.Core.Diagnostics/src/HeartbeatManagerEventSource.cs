/*
 * Publishes trace events for the heartbeat operations through one EventSource that listeners find
 * by the provider name in its attribute. Each traced operation has a start event and a completion
 * event, and one further error event covers invalid heartbeats. Callers reach all of them through
 * the static Log property.
 */
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    [EventSource(Name = "HeartbeatManager Event Source")]
    public class HeartbeatManagerEventSource : EventSource
    {
        /// <summary>
        /// Created once, when the class is first used, so every caller writes through the same
        /// provider instance.
        /// </summary>
        private static readonly HeartbeatManagerEventSource instance = new HeartbeatManagerEventSource();

        public static HeartbeatManagerEventSource Log
        {
            get { return instance; }
        }

        /// <summary>
        /// Each event method passes its own id and its arguments in declared order to WriteEvent.
        /// The id must equal the one in the Event attribute and the argument order must match the
        /// parameters, or the event's description and its payload disagree. Start events for add,
        /// remove and get are Verbose and their completions Informational, so a listener enabled at
        /// Informational sees only the completions.
        /// </summary>
        [Event(9000, Level = EventLevel.Verbose, Message = "AddHeartbeatInitialized")]
        public void AddHeartbeatInitialized(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9000, userId, heartbeatDetails, tenantId);
        }

        [Event(9001, Level = EventLevel.Informational, Message = "AddHeartbeatCompleted")]
        public void AddHeartbeatCompleted(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9001, userId, heartbeatDetails, tenantId);
        }

        [Event(9002, Level = EventLevel.Verbose, Message = "RemoveHeartbeatInitialized")]
        public void RemoveHeartbeatInitialized(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9002, userId, heartbeatDetails, tenantId);
        }

        [Event(9003, Level = EventLevel.Informational, Message = "RemoveHeartbeatCompleted")]
        public void RemoveHeartbeatCompleted(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9003, userId, heartbeatDetails, tenantId);
        }


        [Event(9004, Level = EventLevel.Verbose, Message = "GetHeartbeatsInitialized")]
        public void GetHeartbeatsInitialized(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9004, userId, heartbeatDetails, tenantId);
        }

        [Event(9005, Level = EventLevel.Informational, Message = "GetHeartbeatsCompleted")]
        public void GetHeartbeatsCompleted(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9005, userId, heartbeatDetails, tenantId);
        }


        /// <summary>
        /// At Error level it reaches listeners enabled at Error or any more detailed level. The
        /// manager writes it just before throwing InvalidHeartbeatException.
        /// </summary>
        [Event(9006, Level = EventLevel.Error, Message = "InvalidHeartbeatExceptionOccurred")]
        public void InvalidhHeartbeatExceptionOccurred(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9006, userId, heartbeatDetails, tenantId);
        }

        /// <summary>
        /// Unlike the heartbeat start events, the host and service start events are Informational
        /// and carry only the user and tenant ids, with no details argument.
        /// </summary>
        [Event(9007, Level = EventLevel.Informational, Message = "GetHostNameInitialized")]
        public void GetHostNameInitialized(string userId, string tenantId)
        {
            WriteEvent(9007, userId, tenantId);
        }

        [Event(9008, Level = EventLevel.Informational, Message = "GetHostNameCompleted")]
        public void GetHostNameCompleted(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9008, userId, heartbeatDetails, tenantId);
        }

        [Event(9009, Level = EventLevel.Informational, Message = "GetServiceNameInitialized")]
        public void GetServiceNameInitialized(string userId, string tenantId)
        {
            WriteEvent(9009, userId, tenantId);
        }

        [Event(9010, Level = EventLevel.Informational, Message = "GetServiceNameCompleted")]
        public void GetServiceNameCompleted(string userId, string heartbeatDetails, string tenantId)
        {
            WriteEvent(9010, userId, heartbeatDetails, tenantId);
        }
    }
}
