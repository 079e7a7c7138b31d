/*
 * Contract of a tenant's event store: add and remove an event, switch its notifications on or off,
 * and list or count events, either all of them or only those with notifications enabled.
 */
using System.Collections.Generic;

namespace Obrobex.Quarilia.Core.EventManager.Repository
{
    public interface IEventRepository
    {
        bool AddEvent(EventDetails eventDetails, long tenantId);
        bool EnableNotifications(EventDetails eventDetails, long tenantId);
        bool DisableNotifications(EventDetails eventDetails, long tenantId);
        IList<EventDetails> GetEvent(EventSearchParameters eventSearchParameters, long tenantId);
        IList<EventDetails> GetNotificationEnabledEvent(EventSearchParameters eventSearchParameters, long tenantId);
        void RemoveEvent(EventDetails eventDetails, long tenantId);
        /// <summary>
        /// The count methods take the tenant first and the search filter second, the reverse of the
        /// list methods.
        /// </summary>
        int GetEventCount(long tenantId, EventSearchParameters searchParameters);
        int GetNotificationEnabledEventCount(long tenantId, EventSearchParameters searchParameters);
    }
}
