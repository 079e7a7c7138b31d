/*
 * Plain data carrier for one event, passed to and returned from the manager. It holds the same
 * values as an EventRecord row except the database-generated Id, so the only identifier it carries
 * is EventId.
 */
namespace Obrobex.Quarilia.Core.EventManager
{
    public class EventDetails
    {
        private long eventId;
        public long EventId
        {
            get { return eventId; }
            set { eventId = value; }
        }

        private string eventName;
        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }

        private long entityId;
        public long EntityId
        {
            get { return entityId; }
            set { entityId = value; }
        }

        private string entityName;
        public string EntityName
        {
            get { return entityName; }
            set { entityName = value; }
        }

        /// <summary>
        /// Defaults to false, as does NotifyAllSubscribers, so a new instance starts with
        /// notifications off unless this is set.
        /// </summary>
        private bool notificationEnabled;
        public bool NotificationEnabled
        {
            get { return notificationEnabled; }
            set { notificationEnabled = value; }
        }

        private bool notifyAllSubscribers;
        public bool NotifyAllSubscribers
        {
            get { return notifyAllSubscribers; }
            set { notifyAllSubscribers = value; }
        }

        private long tenantId;
        public long TenantId
        {
            get { return tenantId; }
            set { tenantId = value; }
        }
    }
}
