/*
 * Holds the notification engine's fixed strings: a service name, the two event message texts and
 * four key names. Being const, the event texts can appear inside the event source's Event
 * attributes.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class NotificationConstants
    {
        public const string SERVICENAME = "Quarilia Notification Service";
        public const string PROCESSNOTIFICATIONINITIATED = "ProcessNotificationInitiated";
        public const string PROCESSNOTIFICATIONCOMPLETED = "ProcessNotificationCompleted";

        public const string NOTIFICATIONBUSCONNECTIONKEY = "NotificationEngineServiceBusConnectionString";
        public const string NOTIFICATIONSECTIONKEY = "NotificationEngine";
        public const string NOTIFICATIONTOPICNAMEKEY = "NotificationEngineTopicName";
        public const string NOTIFICATIONSUBSCRIPTIONNAMEKEY = "NotificationEngineSubscriptionName";
    }   
}
