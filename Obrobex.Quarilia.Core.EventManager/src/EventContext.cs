/*
 * An event that happened for a tenant, as handed to the notification engine: which event, for which
 * user, and the named values that fill the template's attributes.
 */
using System.Collections.Generic;

namespace Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler
{
    public class EventContext
    {
        public long EventId { get; set; }
        public string EventName { get; set; }
        public long TenantId { get; set; }
        public string UserIdentifier { get; set; }
        public List<EventContextValue> ContextValues { get; set; }
    }

    public class EventContextValue
    {
        public string EventKey { get; set; }
        public string EventValue { get; set; }
    }
}
