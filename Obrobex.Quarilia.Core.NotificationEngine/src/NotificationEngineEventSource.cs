/*
 * Publishes two tracing events through one shared EventSource instance. They mark the start and
 * end of a notification run, carrying the user, the message details and the tenant as string
 * payloads.
 */
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    [EventSource(Name = "Notification Engine Event Source")]
    public class NotificationEngineEventSource : EventSource
    {
        // Singleton instance of the event source.
        private static readonly NotificationEngineEventSource instance = new NotificationEngineEventSource();

        // Accessor for singleton instance of the event source.
        public static NotificationEngineEventSource Log { get { return instance; } }
        
        [Event(751, Level=EventLevel.Error, Message=NotificationConstants.PROCESSNOTIFICATIONINITIATED)]
        public void ProcessNotificationInitiatedLog(string userId, string messageDetails, string tenantId)
        {
            // The id passed to WriteEvent must equal the attribute's id, and the arguments must
            // follow the method's parameter order, for the payload to line up with the event's
            // manifest.
            WriteEvent(751, userId, messageDetails, tenantId);
        }

        [Event(752, Level=EventLevel.Error, Message=NotificationConstants.PROCESSNOTIFICATIONCOMPLETED)]
        public void ProcessNotificationCompletedLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(752, userId, messageDetails, tenantId);
        }
    } 
}
