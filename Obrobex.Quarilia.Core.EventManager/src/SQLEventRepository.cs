/*
 * Event store on the EventManager.Events table. The connection string is the tenant's configuration
 * item EventManagerConnectionString in section EventManager. An event is identified by its EventId
 * within its tenant; a database that cannot be reached surfaces as EventRepositoryNotAccessibleException.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading;
using Obrobex.Quarilia.Core.NotificationEngine;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Core.EventManager.Repository
{
    /// <summary>
    /// Each public method runs its database work through Use on a new data context. Most of them
    /// also log a start and a completion through EventRepositoryEventSource. Missing or duplicate
    /// events surface as their own exceptions, which pass through Use unchanged.
    /// </summary>
    public class SQLEventRepository : IEventRepository
    {
        /// <summary>
        /// Read once, in the constructor, so a later change to the configuration item is not seen
        /// by an existing instance.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Used only to turn inputs and results into JSON text for the log payloads.
        /// </summary>
        private Helper helper = new Helper();

        public SQLEventRepository(long tenantId)
        {
            // Convert.ToString turns a null configuration value into an empty string rather than
            // throwing here.
            connectionString = Convert.ToString(new SqlConfigurationManager().GetConfigurationItem("EventManagerConnectionString", tenantId, "EventManager"));
        }

        public bool AddEvent(EventDetails eventDetails, long tenantId)
        {
            EventRepositoryEventSource.Log.AddEventInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            return Use(eventDetails, tenantId, dataContext =>
            {
                // A duplicate is the same EventId within the same tenant. DuplicateEventException
                // is not a DbException, so Use lets it reach the caller as it is.
                if (dataContext.EventRecords.Any(record => record.EventId == eventDetails.EventId && record.TenantId == tenantId))
                {
                    EventRepositoryEventSource.Log.DuplicateEventExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
                    throw new DuplicateEventException(tenantId);
                }
                // The stored TenantId comes from the tenantId argument; eventDetails.TenantId is
                // not read.
                dataContext.EventRecords.InsertOnSubmit(new EventRecord
                {
                    EventId = eventDetails.EventId,
                    EventName = eventDetails.EventName,
                    EntityId = eventDetails.EntityId,
                    EntityName = eventDetails.EntityName,
                    NotificationEnabled = eventDetails.NotificationEnabled,
                    NotifyAllSubscribers = eventDetails.NotifyAllSubscribers,
                    TenantId = tenantId
                });
                // The completed log below runs only after SubmitChanges succeeds, so a failed
                // insert logs its start with no completion.
                dataContext.SubmitChanges();
                EventRepositoryEventSource.Log.AddEventCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
                return true;
            });
        }

        /// <summary>
        /// Returns true on every path that doesn't throw. A missing event raises
        /// EventNotFoundException, and an unreachable database raises
        /// EventRepositoryNotAccessibleException.
        /// </summary>
        public bool EnableNotifications(EventDetails eventDetails, long tenantId)
        {
            EventRepositoryEventSource.Log.EnableNotificationsInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            SetNotificationEnabled(eventDetails, tenantId, true);
            EventRepositoryEventSource.Log.EnableNotificationsCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            return true;
        }

        public bool DisableNotifications(EventDetails eventDetails, long tenantId)
        {
            EventRepositoryEventSource.Log.DisableNotificationsInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            SetNotificationEnabled(eventDetails, tenantId, false);
            EventRepositoryEventSource.Log.DisableNotificationsCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
            return true;
        }

        public IList<EventDetails> GetEvent(EventSearchParameters eventSearchParameters, long tenantId)
        {
            EventRepositoryEventSource.Log.GetEventInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventSearchParameters), tenantId.ToString());
            // ToList runs inside the lambda so the rows are read before Use disposes the data
            // context; a deferred query enumerated after disposal would fail.
            IList<EventDetails> events = Use(eventSearchParameters, tenantId, dataContext => Search(dataContext, eventSearchParameters, tenantId).Select(ToEventDetails).ToList());
            EventRepositoryEventSource.Log.GetEventCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventSearchParameters), events.Count.ToString(), tenantId.ToString());
            return events;
        }

        public IList<EventDetails> GetNotificationEnabledEvent(EventSearchParameters eventSearchParameters, long tenantId)
        {
            EventRepositoryEventSource.Log.GetNotificationEnabledEventInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventSearchParameters), tenantId.ToString());
            // The NotificationEnabled filter becomes part of the SQL query. The completed log
            // records the returned events rather than the search parameters.
            IList<EventDetails> events = Use(eventSearchParameters, tenantId, dataContext => Search(dataContext, eventSearchParameters, tenantId).Where(record => record.NotificationEnabled).Select(ToEventDetails).ToList());
            EventRepositoryEventSource.Log.GetNotificationEnabledEventCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(events), events.Count.ToString(), tenantId.ToString());
            return events;
        }

        /// <summary>
        /// Logs nothing of its own; a missing event still raises EventNotFoundException through
        /// Find.
        /// </summary>
        public void RemoveEvent(EventDetails eventDetails, long tenantId)
        {
            Use(eventDetails, tenantId, dataContext =>
            {
                dataContext.EventRecords.DeleteOnSubmit(Find(dataContext, eventDetails, tenantId));
                dataContext.SubmitChanges();
                return true;
            });
        }

        public int GetEventCount(long tenantId, EventSearchParameters searchParameters)
        {
            // Count runs as a SQL count inside the data context, so no rows are loaded.
            return Use(searchParameters, tenantId, dataContext => Search(dataContext, searchParameters, tenantId).Count());
        }

        public int GetNotificationEnabledEventCount(long tenantId, EventSearchParameters searchParameters)
        {
            return Use(searchParameters, tenantId, dataContext => Search(dataContext, searchParameters, tenantId).Count(record => record.NotificationEnabled));
        }

        /// <summary>
        /// Shared by EnableNotifications and DisableNotifications. It writes the flag even when it
        /// already has that value.
        /// </summary>
        private void SetNotificationEnabled(EventDetails eventDetails, long tenantId, bool enabled)
        {
            Use(eventDetails, tenantId, dataContext =>
            {
                Find(dataContext, eventDetails, tenantId).NotificationEnabled = enabled;
                dataContext.SubmitChanges();
                return true;
            });
        }

        private EventRecord Find(EventDataContext dataContext, EventDetails eventDetails, long tenantId)
        {
            // Matches on EventId and tenant only; the other fields of eventDetails play no part in
            // the lookup.
            EventRecord eventRecord = dataContext.EventRecords.FirstOrDefault(record => record.EventId == eventDetails.EventId && record.TenantId == tenantId);
            if (eventRecord == null)
            {
                EventRepositoryEventSource.Log.EventNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(eventDetails), tenantId.ToString());
                throw new EventNotFoundException(tenantId);
            }
            return eventRecord;
        }

        private static IQueryable<EventRecord> Search(EventDataContext dataContext, EventSearchParameters searchParameters, long tenantId)
        {
            // A positive TenantId in the filter replaces the tenantId argument, and a null filter
            // means all events of tenantId. For tenantId 5: filter {TenantId 0, EventId 12} gives
            // event 12 of tenant 5, and filter {TenantId 7, EventId 0} gives every event of tenant
            // 7.
            long searchTenantId = searchParameters != null && searchParameters.TenantId > 0 ? searchParameters.TenantId : tenantId;
            IQueryable<EventRecord> records = dataContext.EventRecords.Where(record => record.TenantId == searchTenantId);
            if (searchParameters != null && searchParameters.EventId > 0)
            {
                // The lambda captures searchParameters, so its EventId is read when the query
                // runs, not when this line runs.
                records = records.Where(record => record.EventId == searchParameters.EventId);
            }
            return records;
        }

        /// <summary>
        /// Copies the same fields that AddEvent stores, plus the record's TenantId.
        /// </summary>
        private static EventDetails ToEventDetails(EventRecord record)
        {
            return new EventDetails
            {
                EventId = record.EventId,
                EventName = record.EventName,
                EntityId = record.EntityId,
                EntityName = record.EntityName,
                NotificationEnabled = record.NotificationEnabled,
                NotifyAllSubscribers = record.NotifyAllSubscribers,
                TenantId = record.TenantId
            };
        }

        /// <summary>
        /// input is used only for the log entry. Only DbException is turned into
        /// EventRepositoryNotAccessibleException; every other exception, including those thrown
        /// inside work, passes through unchanged.
        /// </summary>
        private T Use<T>(object input, long tenantId, Func<EventDataContext, T> work)
        {
            try
            {
                // The context is disposed as soon as work returns, so work must finish reading its
                // results before then.
                using (EventDataContext dataContext = new EventDataContext(connectionString))
                {
                    return work(dataContext);
                }
            }
            catch (DbException)
            {
                EventRepositoryEventSource.Log.EventRepositoryNotAccessibleLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(input), tenantId.ToString());
                throw new EventRepositoryNotAccessibleException(tenantId);
            }
        }
    }
}
