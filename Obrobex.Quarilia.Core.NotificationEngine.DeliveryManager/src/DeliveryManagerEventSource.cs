/*
 * Publishes the delivery component's trace events through one shared EventSource named "Delivery
 * Manager Event Source", which listeners enable by that name. Each method writes one event whose
 * payload is the caller's identity name, the message serialized to JSON and the tenant id as text.
 * Started events are Verbose, completed events Informational and failures Error. A listener
 * enabled only at Informational therefore sees completions and failures but not starts.
 */
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    [EventSource(Name = "Delivery Manager Event Source")]
    public class DeliveryManagerEventSource: EventSource
    {

        /// <summary>
        /// Every caller logs through this one instance, created when the type is first used.
        /// </summary>
        public static DeliveryManagerEventSource Log
        {
            get { return instance; }
        }
        /// <summary>
        /// The id passed to WriteEvent must equal the id in the Event attribute, and the parameter
        /// order fixes the payload order. Change both together, and keep ids unique across the
        /// class.
        /// </summary>
        [Event(456, Message = "SendSMSNotificationInitiated", Level = EventLevel.Verbose)]
        public void SendSMSNotificationInitiatedLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(456, userId, messageDetails, tenantId);
        }
        [Event(450, Message = "SendSMSNotificationCompleted", Level = EventLevel.Informational)]
        public void SendSMSNotificationCompletedLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(450, userId, messageDetails, tenantId);
        }
        [Event(466, Message = "SMSDeliveryFailureException", Level = EventLevel.Error)]
        public void SMSDeliveryFailureExceptionLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(466, userId, messageDetails, tenantId);
        }
        [Event(490, Message = "SMSGatewayUnreachableException", Level = EventLevel.Error)]
        public void SMSGatewayUnreachableExceptionLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(490, userId, messageDetails, tenantId);
        }

        [Event(460, Message = "SendEmailNotificationInitiated", Level = EventLevel.Verbose)]
        public void SendEmailNotificationInitiatedLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(460, userId, messageDetails, tenantId);
        }
        [Event(451, Message = "SendEmailNotificationInitiated", Level = EventLevel.Informational)]
        public void SendEmailNotificationCompletedLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(451, userId, messageDetails, tenantId);
        }
        [Event(467, Message = "EmailDeliveryFailureException", Level = EventLevel.Error)]
        public void EmailDeliveryFailureExceptionLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(467, userId, messageDetails, tenantId);
        }
        [Event(491, Message = "EmailServerUnreachableException", Level = EventLevel.Error)]
        public void EmailServerUnreachableExceptionLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(491, userId, messageDetails, tenantId);
        }
        [Event(492, Message = "InvalidUserEmailException", Level = EventLevel.Error)]
        public void InvalidUserEmailExceptionLog(string userId, string messageDetails, string tenantId)
        {
            WriteEvent(492, userId, messageDetails, tenantId);
        }
        /// <summary>
        /// A single static instance. Log returns it, so the class keeps one registered source per
        /// process.
        /// </summary>
        private static readonly DeliveryManagerEventSource instance = new DeliveryManagerEventSource();
    }
}
