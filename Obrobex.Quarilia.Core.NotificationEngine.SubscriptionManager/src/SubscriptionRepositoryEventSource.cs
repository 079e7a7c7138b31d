/*
 * Defines a second ETW event source, for the repository layer, shaped like the manager's: start
 * and completion events per operation, search events, and error events named after exception
 * types. Every method forwards its id and string arguments to WriteEvent, giving listeners the
 * user name, a text form of the subscription or event context, an optional count, and the tenant
 * id as separate fields. Callers use the single static Log instance. Because it is a separate
 * source from the manager's, the two layers can be enabled and filtered independently.
 */
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// A Name different from the manager source's makes this a separate provider that sessions
    /// enable on its own.
    /// </summary>
    [EventSource(Name = "Subscription Repository Event Source")]
    public class SubscriptionRepositoryEventSource : EventSource
    {
        /// <summary>
        /// Built once on first use of the class and shared through Log, so all repository tracing
        /// goes through one registered source.
        /// </summary>
        private static readonly SubscriptionRepositoryEventSource instance = new SubscriptionRepositoryEventSource();

        public static SubscriptionRepositoryEventSource Log
        {
            get { return instance; }
        }

        /// <summary>
        /// Error events 501 to 506 carry the same messages as the manager's 519 to 524. Ids only
        /// need to be unique within one source, because each EventSource has its own id space.
        /// </summary>
        [Event(501, Level = EventLevel.Error, Message = "DuplicateSubscriptionException")]
        public void DuplicateSubscriptionExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(501, userId, subscriptionDetails, tenantId);
        }

        [Event(502, Level = EventLevel.Error, Message = "InvalidSubscriptionException")]
        public void InvalidSubscriptionExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(502, userId, subscriptionDetails, tenantId);
        }

        [Event(503, Level = EventLevel.Error, Message = "InvalidDeliveryModeException")]
        public void InvalidDeliveryModeExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(503, userId, subscriptionDetails, tenantId);
        }

        [Event(504, Level = EventLevel.Error, Message = "InvalidEmailAddressException")]
        public void InvalidEmailAddressExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(504, userId, subscriptionDetails, tenantId);
        }

        [Event(505, Level = EventLevel.Error, Message = "InvalidMobileNumberException")]
        public void InvalidMobileNumberExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(505, userId, subscriptionDetails, tenantId);
        }

        [Event(506, Level = EventLevel.Error, Message = "UserNotFoundException")]
        public void UserNotFoundExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(506, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// Starts are Verbose and completions Informational, so only sessions enabled at Verbose
        /// see when a repository call began.
        /// </summary>
        [Event(508, Level = EventLevel.Verbose, Message = "AddSubscriptionInitiated")]
        public void AddSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(508, userId, subscriptionDetails, tenantId);
        }

        [Event(509, Level = EventLevel.Informational, Message = "AddSubscriptionCompleted")]
        public void AddSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(509, userId, subscriptionDetails, tenantId);
        }

        [Event(510, Level = EventLevel.Verbose, Message = "CancelSubscriptionInitiated")]
        public void CancelSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(510, userId, subscriptionDetails, tenantId);
        }

        [Event(511, Level = EventLevel.Informational, Message = "CancelSubscriptionCompleted")]
        public void CancelSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(511, userId, subscriptionDetails, tenantId);
        }

        [Event(512, Level = EventLevel.Verbose, Message = "UpdateSubscriptionInitiated")]
        public void UpdateSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(512, userId, subscriptionDetails, tenantId);
        }

        [Event(513, Level = EventLevel.Informational, Message = "UpdateSubscriptionCompleted")]
        public void UpdateSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(513, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// The retrieval start carries the event context text in place of a subscription. Its
        /// completion adds a count string, for example "12" for twelve subscriptions.
        /// </summary>
        [Event(514, Level = EventLevel.Verbose, Message = "RetrieveSubscriptionsInitiated")]
        public void RetrieveSubscriptionsInitiatedLog(string userId,string eventId, string tenantId)
        {
            WriteEvent(514, userId,eventId, tenantId);
        }

        [Event(515, Level = EventLevel.Informational, Message = "RetrieveSubscriptionsCompleted")]
        public void RetrieveSubscriptionsCompletedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(515,userId, eventId, count, tenantId);
        }

        /// <summary>
        /// The search pair 516 and 517 has no counterpart in the manager source, so searches appear
        /// only in this provider's trace.
        /// </summary>
        [Event(516, Level = EventLevel.Verbose, Message = "SearchSubscriptionInitiated")]
        public void SearchSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(516, userId, subscriptionDetails, tenantId);
        }

        [Event(517, Level = EventLevel.Informational, Message = "SearchSubscriptionCompleted")]
        public void SearchSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(517, userId, subscriptionDetails, tenantId);
        }
        
        /// <summary>
        /// WriteEvent's id must equal the attribute's id for each method, here 518; a method copied
        /// without updating both numbers breaks that link.
        /// </summary>
        [Event(518, Level = EventLevel.Error, Message = "SubscriptionNotFoundException")]
        public void SubscriptionNotFoundExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(518, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// Id 534 continues after 533, the manager source's highest low id. Because ids need only
        /// be unique within one source, sharing a number with the other class would still be legal.
        /// </summary>
        [Event(534, Level = EventLevel.Error, Message = "SubscriptionRepositoryNotAccessibleException")]
        public void SubscriptionRepositoryNotAccessibleLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(534, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// The 20051 to 20057 events line up with the manager's 20001 to 20007, offset by 50: the
        /// activation start is 20002 there and 20052 here.
        /// </summary>
        [Event(20051, Level = EventLevel.Error, Message = "InvalidTenantException")]
        public void InvalidTenantExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(20051, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// Activate and deactivate starts are Informational rather than Verbose, so they are
        /// recorded whenever their completions are.
        /// </summary>
        [Event(20052, Level = EventLevel.Informational, Message = "ActivateSubscriptionInitiated")]
        public void ActivateSubscriptionsInitiatedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20052, userId, eventId, count, tenantId);
        }

        [Event(20053, Level = EventLevel.Informational, Message = "ActivateSubscriptionCompleted")]
        public void ActivateSubscriptionsCompletedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20053, userId, eventId, count, tenantId);
        }

        [Event(20054, Level = EventLevel.Informational, Message = "DeactivateSubscriptionInitiated")]
        public void DeactivateSubscriptionsInitiatedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20054, userId, eventId, count, tenantId);
        }

        [Event(20055, Level = EventLevel.Informational, Message = "DeactivateSubscriptionCompleted")]
        public void DeactivateSubscriptionsCompletedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20055, userId, eventId, count, tenantId);
        }

        [Event(20056, Level = EventLevel.Verbose, Message = "RetrieveSubscriptionInitiated")]
        public void RetrieveSubscriptionInitiatedLog(string userId, string eventId, string tenantId)
        {
            WriteEvent(20056, userId, eventId, tenantId);
        }

        /// <summary>
        /// The single retrieval completion carries the result's text form as its third field, where
        /// the multi-item retrieval at 515 carries a count.
        /// </summary>
        [Event(20057, Level = EventLevel.Informational, Message = "RetrieveSubscriptionCompleted")]
        public void RetrieveSubscriptionCompletedLog(string userId, string eventId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(20057, userId, eventId, subscriptionDetails, tenantId);
        }
    }
}
