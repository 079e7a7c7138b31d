/*
 * Stores per-tenant notification subscriptions through a LINQ to SQL data context, opening a new
 * context for each operation with a connection string read once in the constructor. Add, update
 * and cancel first call SearchSubscription to learn whether an undeleted record exists for the
 * same event and user. They then insert, rewrite or soft-delete that record, while
 * RemoveSubscription deletes the row outright. Retrieval asks EventManager for matching events and
 * turns the active, undeleted records of notification-enabled events back into Subscription
 * objects, splitting their comma-joined contact lists. Activation and deactivation build a Dynamic
 * LINQ filter with WhereClauseGenerator and set IsActive on every match, and four specific SQL
 * error numbers are raised as SubscriptionRepositoryNotAccessibleException.
 */
using Obrobex.Quarilia.Core.EventManager;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Dynamic;
using System.Text;
using System.Threading;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class SqlSubscriptionRepository : ISubscriptionRepository
    {
        private SqlConfigurationManager configManager;
        private Helper helper;
        /// <summary>
        /// Tenant fixed at construction and used by add, update, cancel, search and remove; the two
        /// retrieval methods declare a local tenantId from the EventContext that hides this field.
        /// </summary>
        private long tenantId;
        private string connectionString = string.Empty;

        public SqlSubscriptionRepository(long tenantId)
        {
            configManager = new SqlConfigurationManager();
            this.tenantId = tenantId;
            helper = new Helper();
            // Read once per instance, so a configuration change after construction is not seen by
            // this repository; every method passes this string to its own new
            // SubscriptionDataContext.
            connectionString = Convert.ToString(configManager.GetConfigurationItem("NotificationEngineConnectionString", tenantId, "NotificationEngine"));
        }

        /// <summary>
        /// <para> To add subscription to the repository </para>
        /// </summary>
        /// <param name="subscription">subscription to be added</param>
        /// <returns>result of insertion</returns>
        public bool AddSubscription(Subscription subscription)
        {
            // Created before validation but only inserted after the validation and duplicate
            // checks have passed.
            SubscriptionRecord subscriptionRecord = new SubscriptionRecord();
            bool result = false;
            try
            {
                // The subscription is serialised to JSON by helper purely for the log entry, and
                // this happens before any validation.
                SubscriptionRepositoryEventSource.Log.AddSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                // If Validate returns false, nothing is inserted and the method returns false; the
                // catch blocks below pass on the Invalid* exception types unchanged.
                if (subscription.Validate(subscription, tenantId))
                {
                    using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                    {
                        try
                        {
                            // SearchSubscription opens a second, separate data context and ignores
                            // delivery mode, so a user who already has an undeleted subscription
                            // to this event is rejected even when asking for a different delivery
                            // mode.
                            if (SearchSubscription(subscription))
                            {
                                SubscriptionRepositoryEventSource.Log.DuplicateSubscriptionExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                                throw new DuplicateSubscriptionException(tenantId);
                            }

                            subscriptionRecord.EventID = subscription.EventID;
                            subscriptionRecord.EventName = subscription.EventName;
                            subscriptionRecord.UserID = subscription.UserID;
                            subscriptionRecord.UserName = subscription.UserName;
                            // The enum is stored as its integer value, and the retrieval methods
                            // turn it back into a DeliveryMode with Enum.Parse.
                            subscriptionRecord.DeliveryMode = (int)subscription.DeliveryMethod;
                            // A new record always starts undeleted and active, so it becomes
                            // visible to retrieval at once.
                            subscriptionRecord.IsDeleted = false;
                            subscriptionRecord.IsActive = true;
                            subscriptionRecord.TenantId = tenantId;
                            // DisplayOnPortal keeps the mobile numbers joined by commas, e.g.
                            // ["111","222"] becomes "111,222", and clears the email column; the
                            // two mail modes do the reverse; any other DeliveryMode value leaves
                            // both columns unassigned.
                            if (subscription.DeliveryMethod.Equals(DeliveryMode.DisplayOnPortal))
                            {
                                subscriptionRecord.MobileNumber = string.Join(",", subscription.MobileNumber.ToArray());
                                subscriptionRecord.EmailAddress = null;
                            }
                            else if (subscription.DeliveryMethod.Equals(DeliveryMode.SendMail) || subscription.DeliveryMethod.Equals(DeliveryMode.SendMailAndDisplayOnPortal))
                            {
                                subscriptionRecord.MobileNumber = null;
                                subscriptionRecord.EmailAddress = string.Join(",", subscription.EmailAddress.ToArray());
                            }

                            // The insert is only queued here and is written by SubmitChanges;
                            // result turns true only after that call returns.
                            ctx.SubscriptionRecords.InsertOnSubmit(subscriptionRecord);
                            ctx.SubmitChanges();
                            result = true;
                        }
                        catch (SqlException sqlException)
                        {
                            // Only these four error numbers are turned into
                            // SubscriptionRepositoryNotAccessibleException; other errors are rethrown.
                            if ((sqlException.Number == 4060) || (sqlException.Number == 53) || (sqlException.Number == 5) || (sqlException.Number == 18456))
                            {
                                throw new SubscriptionRepositoryNotAccessibleException(tenantId);
                            }
                            throw;
                        }
                    }
                }
            }
            catch (DuplicateSubscriptionException)
            {
                // Each typed catch uses a bare throw, so every exception leaves the method as the
                // same object with its original stack trace.
                throw;
            }
            catch (InvalidSubscriptionException)
            {
                throw;
            }
            catch (InvalidDeliveryModeException)
            {
                throw;
            }
            catch (InvalidEmailAddressException)
            {
                throw;
            }
            catch (InvalidMobileNumberException)
            {
                throw;
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }

            // Logged only when no exception escapes, including the case where Validate returned
            // false and nothing was written.
            SubscriptionRepositoryEventSource.Log.AddSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
            return result;
        }

        /// <summary>
        /// <para>Deletes appropriate subscription from the repository</para>
        /// </summary>
        /// <param name="subscription">subscription to be deleted</param>
        /// <returns>result of deletion</returns>
        public bool CancelSubscription(Subscription subscription)
        {
            // This placeholder is always replaced by the Single lookup below before it is used.
            SubscriptionRecord record = new SubscriptionRecord();
            try
            {
                SubscriptionRepositoryEventSource.Log.CancelSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {
                    try
                    {
                        // checks whether subscription exists in the repository, if not throw SubscriptionNotFoundException 
                        if (!SearchSubscription(subscription))
                        {
                            SubscriptionRepositoryEventSource.Log.SubscriptionNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                            throw new SubscriptionNotFoundException(tenantId);
                        }

                        // Unlike SearchSubscription, this lookup also requires the same delivery
                        // mode; Single throws InvalidOperationException unless exactly one undeleted
                        // row matches, and that exception leaves through the general catch.
                        record = ctx.SubscriptionRecords.Single(c => (c.DeliveryMode.Equals((int)subscription.DeliveryMethod)) && (c.UserID.Equals(subscription.UserID)) && (c.EventID.Equals(subscription.EventID)) && (c.IsDeleted.Equals(false)) && (c.TenantId.Equals(tenantId)));
                        // A soft delete keeps the row, but SearchSubscription no longer sees it,
                        // so AddSubscription can later insert a new one for the same event and
                        // user.
                        record.IsDeleted = true;
                        ctx.SubmitChanges();

                        // The normal path logs completion and returns from inside the inner try.
                        SubscriptionRepositoryEventSource.Log.CancelSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                        return true;
                    }
                    catch (SqlException sqlException)
                    {
                        if ((sqlException.Number == 4060) || (sqlException.Number == 53) || (sqlException.Number == 5) || (sqlException.Number == 18456))
                        {
                            throw new SubscriptionRepositoryNotAccessibleException(tenantId);
                        }
                        throw;
                    }
                }
            }
            catch (SubscriptionNotFoundException)
            {
                throw;
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// <para> To update details of appropriate subscription</para>
        /// </summary>
        /// <param name="subscription">subscription to be updated</param>
        /// <returns>result of updation</returns>
        public bool UpdateSubscription(Subscription subscription)
        {
            // This placeholder is always replaced by the Single lookup below before it is used.
            SubscriptionRecord record = new SubscriptionRecord();
            try
            {
                SubscriptionRepositoryEventSource.Log.UpdateSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                // The same validation as AddSubscription; if it returns false, the database is not
                // touched.
                if (subscription.Validate(subscription, tenantId))
                {
                    using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                    {
                        try
                        {
                            // checks whether subscription exists in the repository, if not throw SubscriptionNotFoundException 
                            if (!SearchSubscription(subscription))
                            {
                                SubscriptionRepositoryEventSource.Log.SubscriptionNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                                throw new SubscriptionNotFoundException(tenantId);
                            }

                            // Matched by user, event and tenant only, so the delivery mode can
                            // change here; Single throws InvalidOperationException if zero rows or
                            // several undeleted rows share these keys.
                            record = ctx.SubscriptionRecords.Single(c => (c.UserID.Equals(subscription.UserID)) && (c.EventID.Equals(subscription.EventID)) && (c.IsDeleted.Equals(false)) && (c.TenantId.Equals(tenantId)));
                            record.DeliveryMode = (int)subscription.DeliveryMethod;
                            // The same contact mapping as AddSubscription: portal display keeps
                            // the mobile numbers, and the mail modes keep the email addresses,
                            // each comma-joined with the other column cleared.
                            if (subscription.DeliveryMethod.Equals(DeliveryMode.DisplayOnPortal))
                            {
                                record.MobileNumber = string.Join(",", subscription.MobileNumber.ToArray());
                                record.EmailAddress = null;
                            }
                            else if (subscription.DeliveryMethod.Equals(DeliveryMode.SendMail) || subscription.DeliveryMethod.Equals(DeliveryMode.SendMailAndDisplayOnPortal))
                            {
                                record.MobileNumber = null;
                                record.EmailAddress = string.Join(",", subscription.EmailAddress.ToArray());
                            }
                            // Any record that is updated is also marked undeleted.
                            record.IsDeleted = false;
                            ctx.SubmitChanges();
                        }
                        catch (SqlException sqlException)
                        {
                            if ((sqlException.Number == 4060) || (sqlException.Number == 53) || (sqlException.Number == 5) || (sqlException.Number == 18456))
                            {
                                throw new SubscriptionRepositoryNotAccessibleException(tenantId);
                            }
                            throw;
                        }
                    }
                }

                // Reached whenever no exception escapes, and the method then returns true at its
                // end; SQL errors other than the four numbers are rethrown.
                SubscriptionRepositoryEventSource.Log.UpdateSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
            }
            catch (SubscriptionNotFoundException)
            {
                throw;
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (InvalidSubscriptionException)
            {
                throw;
            }
            catch (InvalidDeliveryModeException)
            {
                throw;
            }
            catch (InvalidEmailAddressException)
            {
                throw;
            }
            catch (InvalidMobileNumberException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// <para>Retrieves all subscriptions from the repository</para>
        /// </summary>
        /// <param name="eventContext">records of subscriptions</param>
        /// <returns>list of retrieved subscriptions</returns>
        public List<Subscription> RetrieveSubscriptions(EventContext eventContext)
        {
            // Local value hides the field, so EventManager and every query here use the tenant
            // carried by the context rather than the one given to the constructor.
            long tenantId = eventContext.TenantId;
            List<Subscription> retrievedSubscriptions = null;
            Subscription subscription = new Subscription();
            try
            {
                SubscriptionRepositoryEventSource.Log.RetrieveSubscriptionsInitiatedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), tenantId.ToString());
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {
                    try
                    {
                        // A new EventManager is created per call and searched by event id and
                        // tenant; it may return several events, and each one is processed in turn.
                        EventManager.EventManager eventManager = new EventManager.EventManager(tenantId);
                        EventManager.EventSearchParameters eventSearchParameters = new EventManager.EventSearchParameters();
                        eventSearchParameters.EventId = eventContext.EventId;
                        eventSearchParameters.TenantId = eventContext.TenantId;

                        IList<EventManager.EventDetails> returnedEventDetails = eventManager.GetEvents(eventSearchParameters, tenantId);

                        retrievedSubscriptions = new List<Subscription>();
                        foreach (var eventDetails in returnedEventDetails)
                        {
                            // Events with notifications disabled add no subscriptions, even if
                            // records exist for them.
                            if (eventDetails.NotificationEnabled)
                            {
                                // Only active, undeleted records of this event and tenant are
                                // returned, and this query runs once per enabled event.
                                List<SubscriptionRecord> subscriptionRecords = ctx.SubscriptionRecords.Where(retrievedSubscription => (retrievedSubscription.EventID.Equals(eventDetails.EventId)) && (retrievedSubscription.IsActive.Equals(true)) && (retrievedSubscription.IsDeleted.Equals(false)) && (retrievedSubscription.TenantId.Equals(tenantId))).ToList();

                                if (subscriptionRecords != null)
                                {
                                    foreach (SubscriptionRecord record in subscriptionRecords)
                                    {
                                        // SubscriptionID carries the row Id so a caller can point
                                        // back to this record.
                                        subscription = new Subscription
                                        {
                                            SubscriptionID = record.Id, // needed to be get entered only to cancel the subscription
                                            EventID = record.EventID,
                                            EventName = record.EventName,
                                            UserID = record.UserID,
                                            UserName = record.UserName,
                                            IsActive = record.IsActive,
                                            DeliveryMethod = (DeliveryMode)Enum.Parse(typeof(DeliveryMode), record.DeliveryMode.ToString(), true)
                                        };
                                        // The stored integer 0 is tested directly, and it fills
                                        // MobileNumber by splitting on commas, e.g. "111,222"
                                        // becomes ["111","222"]; the mail modes fill EmailAddress
                                        // the same way from the email column.
                                        if (record.DeliveryMode.Equals(0))
                                        {
                                            subscription.MobileNumber = record.MobileNumber.Split(',').ToList();
                                            subscription.EmailAddress = null;
                                        }
                                        else if (subscription.DeliveryMethod.Equals(DeliveryMode.SendMail) || subscription.DeliveryMethod.Equals(DeliveryMode.SendMailAndDisplayOnPortal))
                                        {
                                            subscription.MobileNumber = null;
                                            subscription.EmailAddress = record.EmailAddress.Split(',').ToList();
                                        }
                                        retrievedSubscriptions.Add(subscription);
                                    }
                                }
                            }
                        }

                        // An empty result is returned as null, not as an empty list, so callers
                        // must test for null; the completion log then reports a count of 0.
                        if (retrievedSubscriptions.Count <= 0)
                        {
                            retrievedSubscriptions = null;
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        if ((sqlException.Number == 4060) || (sqlException.Number == 53) || (sqlException.Number == 5) || (sqlException.Number == 18456))
                        {
                            throw new SubscriptionRepositoryNotAccessibleException(tenantId);
                        }
                        throw;
                    }
                }
                SubscriptionRepositoryEventSource.Log.RetrieveSubscriptionsCompletedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), (retrievedSubscriptions == null) ? "0" : retrievedSubscriptions.Count.ToString(), tenantId.ToString());
                return retrievedSubscriptions;
            }
            catch (SubscriptionNotFoundException)
            {
                // These catches throw new exception objects built from the context's tenant, so
                // the original stack trace is not kept.
                throw new SubscriptionNotFoundException(tenantId);
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw new SubscriptionRepositoryNotAccessibleException(tenantId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// <para>To retrieve subscription details from the repository</para>
        /// </summary>
        /// <param name="eventContext">records of subscriptions</param>
        /// <returns>retrieved subscription</returns>
        public List<Subscription> RetrieveSubscription(EventContext eventContext)
        {
            // As in RetrieveSubscriptions, the context's tenant is used instead of the field.
            long tenantId = eventContext.TenantId;
            SubscriptionRecord subscriptionRecord = new SubscriptionRecord();
            List<Subscription> retrievedSubscriptions = null;
            Subscription subscription = new Subscription();
            try
            {
                SubscriptionRepositoryEventSource.Log.RetrieveSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), tenantId.ToString());
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {
                    try
                    {
                        EventManager.EventManager eventManager = new EventManager.EventManager(tenantId);
                        EventManager.EventSearchParameters eventSearchParameters = new EventManager.EventSearchParameters();
                        eventSearchParameters.EventId = eventContext.EventId;
                        eventSearchParameters.TenantId = eventContext.TenantId;

                        IList<EventManager.EventDetails> returnedEventDetails = eventManager.GetEvents(eventSearchParameters, tenantId);

                        retrievedSubscriptions = new List<Subscription>();
                        foreach (var eventDetails in returnedEventDetails)
                        {
                            if (eventDetails.NotificationEnabled)
                            {
                                // Also requires the whole stored EmailAddress column to equal
                                // UserIdentifier, so a record holding "a@x,b@x" does not match
                                // "a@x"; FirstOrDefault yields at most one record per event.
                                subscriptionRecord = ctx.SubscriptionRecords.Where(retrievedSubscription => (retrievedSubscription.EventID.Equals(eventDetails.EventId)) && (retrievedSubscription.EmailAddress.Equals(eventContext.UserIdentifier)) && (retrievedSubscription.IsActive.Equals(true)) && (retrievedSubscription.IsDeleted.Equals(false)) && (retrievedSubscription.TenantId.Equals(tenantId))).FirstOrDefault();
                            }
                            // At most one subscription is added for each enabled event, so the
                            // list length is limited by the number of events EventManager returns.
                            if (eventDetails.NotificationEnabled && subscriptionRecord != null)
                            {
                                subscription = new Subscription
                                {
                                    SubscriptionID = subscriptionRecord.Id, // needed to be get entered only to cancel the subscription
                                    EventID = subscriptionRecord.EventID,
                                    EventName = subscriptionRecord.EventName,
                                    UserID = subscriptionRecord.UserID,
                                    UserName = subscriptionRecord.UserName,
                                    IsActive = subscriptionRecord.IsActive,
                                    DeliveryMethod = (DeliveryMode)Enum.Parse(typeof(DeliveryMode), subscriptionRecord.DeliveryMode.ToString(), true)
                                };
                                // The contact lists are split from the comma-joined columns in the
                                // same way as in RetrieveSubscriptions.
                                if (subscriptionRecord.DeliveryMode.Equals(0))
                                {
                                    subscription.MobileNumber = subscriptionRecord.MobileNumber.Split(',').ToList();
                                    subscription.EmailAddress = null;
                                }
                                else if (subscription.DeliveryMethod.Equals(DeliveryMode.SendMail) || subscription.DeliveryMethod.Equals(DeliveryMode.SendMailAndDisplayOnPortal))
                                {
                                    subscription.MobileNumber = null;
                                    subscription.EmailAddress = subscriptionRecord.EmailAddress.Split(',').ToList();
                                }

                                retrievedSubscriptions.Add(subscription);
                            }
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        if ((sqlException.Number == 4060) || (sqlException.Number == 53) || (sqlException.Number == 5) || (sqlException.Number == 18456))
                        {
                            throw new SubscriptionRepositoryNotAccessibleException(tenantId);
                        }
                        throw;
                    }
                }
                // Unlike RetrieveSubscriptions, an empty result is returned as an empty list
                // rather than null.
                SubscriptionRepositoryEventSource.Log.RetrieveSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), retrievedSubscriptions.Count.ToString(), tenantId.ToString());
                return retrievedSubscriptions;
            }
            catch (SubscriptionNotFoundException)
            {
                // New exception objects replace the caught ones, so the original stack traces are
                // lost.
                throw new SubscriptionNotFoundException(tenantId);
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw new SubscriptionRepositoryNotAccessibleException(tenantId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// <para>To Activate inactive subscriptions</para>
        /// </summary>
        /// <returns>result of activation</returns>
        public bool ActivateSubscriptions(List<EventContext> eventContextList)
        {
            bool result = false;
            try
            {
                // One data context serves every EventContext in the list, so the records changed
                // for earlier contexts are tracked by the same context.
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {
                    try
                    {
                        List<SubscriptionRecord> retrievedSubscriptions;
                        foreach (EventContext eventContext in eventContextList)
                        {
                            List<object> whereParameters = new List<object>();
                            // WhereClauseGenerator runs before whereParameters.ToArray() because
                            // C# evaluates arguments from left to right, so the @n placeholders it
                            // writes already have their values in the array.
                            retrievedSubscriptions = ctx.SubscriptionRecords.Where(WhereClauseGenerator(eventContext, whereParameters), whereParameters.ToArray()).AsQueryable<SubscriptionRecord>().ToList();
                            if (retrievedSubscriptions != null)
                            {
                                foreach (var retrievedSubscription in retrievedSubscriptions)
                                {
                                    retrievedSubscription.IsActive = true;
                                    // SubmitChanges runs after each record, so records saved
                                    // before a later failure stay activated.
                                    ctx.SubmitChanges();

                                }
                                // Set to true for any processed context, even one that matched no
                                // records.
                                result = true;
                            }
                            else
                            {
                                // Raised when the query result is null, using the tenant of the
                                // context rather than the field.
                                throw new SubscriptionNotFoundException(eventContext.TenantId);
                            }
                        }
                    }
                    catch (SubscriptionNotFoundException)
                    {
                        throw;
                    }
                }
            }
            catch (SubscriptionNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// <para>To Deactivate Subscriptions</para>
        /// </summary>
        /// <returns>result of deactivation</returns>
        public bool DeactivateSubscriptions(List<EventContext> eventContextList)
        {
            bool result = false;
            try
            {
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {
                    try
                    {
                        List<SubscriptionRecord> retrievedSubscriptions;
                        foreach (EventContext eventContext in eventContextList)
                        {
                            List<object> whereParameters = new List<object>();
                            // Built the same way as in ActivateSubscriptions: the filter string is
                            // made first, then its parameter array.
                            retrievedSubscriptions = ctx.SubscriptionRecords.Where(WhereClauseGenerator(eventContext, whereParameters), whereParameters.ToArray()).AsQueryable<SubscriptionRecord>().ToList();
                            if (retrievedSubscriptions != null)
                            {
                                foreach (var retrievedSubscription in retrievedSubscriptions)
                                {
                                    retrievedSubscription.IsActive = false;
                                    // Saved one record at a time, so a failure part-way leaves the
                                    // earlier records already deactivated.
                                    ctx.SubmitChanges();
                                }
                                // Set to true for any processed context, even one that matched no
                                // records.
                                result = true;
                            }
                            else
                            {
                                throw new SubscriptionNotFoundException(eventContext.TenantId);
                            }
                        }
                    }
                    catch (SubscriptionNotFoundException)
                    {
                        throw;
                    }
                }
            }
            catch (SubscriptionNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// <para>To search subscription from the repository</para>
        /// </summary>
        /// <param name="subscription">subscription to be searched for</param>
        /// <returns>result of search</returns>
        public bool SearchSubscription(Subscription subscription)
        {
            bool searchResult = false;
            try
            {
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {
                    try
                    {
                        // searching for subscription entered earlier, result in error if it is already entered
                        List<SubscriptionRecord> result = ctx.SubscriptionRecords.Where(c => (c.EventID.Equals(subscription.EventID)) && (c.UserID.Equals(subscription.UserID)) && (c.IsDeleted.Equals(false)) && (c.TenantId.Equals(tenantId))).ToList();

                        if (result.Count > 0)
                        {
                            searchResult = true;
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        if ((sqlException.Number == 4060) || (sqlException.Number == 53) || (sqlException.Number == 5) || (sqlException.Number == 18456))
                        {
                            throw new SubscriptionRepositoryNotAccessibleException(tenantId);
                        }
                        throw;
                    }
                }
                return searchResult;
            }
            catch (SqlException)
            {
                // Any SqlException that reaches this outer catch is reported as not accessible,
                // whatever its number.
                throw new SubscriptionRepositoryNotAccessibleException(tenantId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// <para>To remove subscription details from the repository</para>
        /// </summary>
        public void RemoveSubscription(Subscription subscription)
        {
            try
            {
                using (SubscriptionDataContext ctx = new SubscriptionDataContext(connectionString))
                {

                    // Uses the same criteria as CancelSubscription, but the row is physically
                    // deleted; Single throws unless exactly one row matches, and SQL errors are
                    // not translated here.
                    SubscriptionRecord subscriptionRecord = ctx.SubscriptionRecords.Single(c => (c.DeliveryMode.Equals((int)subscription.DeliveryMethod)) && (c.UserID.Equals(subscription.UserID)) && (c.EventID.Equals(subscription.EventID)) && (c.TenantId.Equals(tenantId)));
                    ctx.SubscriptionRecords.DeleteOnSubmit(subscriptionRecord);
                    ctx.SubmitChanges();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private string WhereClauseGenerator(EventContext eventContext, List<object> whereParameters)
        {
            try
            {
                StringBuilder whereClause = new StringBuilder();
                if (eventContext == null)
                {
                    return string.Empty;
                }

                // Zero or negative ids add no condition, so the filter widens to every matching
                // record; IsActive is never filtered.
                if (eventContext.EventId > 0)
                {
                    whereClause.Append("EventId = " + eventContext.EventId + " and ");
                }
                if (!string.IsNullOrEmpty(eventContext.EventName))
                {
                    // The placeholder index is read from the count before the value is added, so
                    // @n always points at the value just appended.
                    whereClause.Append("EventName.Contains(@" + whereParameters.Count + ") and ");
                    whereParameters.Add(eventContext.EventName);
                }
                if (!string.IsNullOrEmpty(eventContext.UserIdentifier))
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric identifier, while
                    // RetrieveSubscription compares the same field to EmailAddress.
                    whereClause.Append("UserId = " + Convert.ToInt32(eventContext.UserIdentifier) + " and ");
                }
                if (eventContext.TenantId > 0)
                {
                    whereClause.Append("TenantId = " + eventContext.TenantId + " and ");
                }

                // Always added last, so the string never ends with a dangling "and" and deleted
                // records are always excluded.
                whereClause.Append("IsDeleted = false");
                return whereClause.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
