/*
 * Defines an ETW event source that records the subscription manager's work: a start event and a
 * completion event for each operation, plus error events named after exception types. Each method
 * hands its event id and string arguments straight to WriteEvent, so a listener receives the user
 * name, a text form of the subscription or event context, an optional count, and the tenant id as
 * separate payload fields. Callers reach it only through the shared static Log instance. The
 * manager class writes to it before and after its add, cancel, update and retrieve calls.
 */
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// The Name given here becomes the provider name that tracing sessions and EventListeners use
    /// to enable this source, so changing it changes what those tools must subscribe to.
    /// </summary>
    [EventSource(Name = "Subscription Manager Event Source")]
    public class SubscriptionManagerEventSource : EventSource
    {
        /// <summary>
        /// One instance is built when the class is first used and handed out by Log, so every
        /// caller writes through the same registered source rather than creating its own.
        /// </summary>
        private static readonly SubscriptionManagerEventSource instance = new SubscriptionManagerEventSource();

        public static SubscriptionManagerEventSource Log
        {
            get { return instance; }
        }

        /// <summary>
        /// Each event method must pass WriteEvent the same id as its Event attribute, with
        /// arguments in the order of its parameters, because EventSource relies on the two
        /// matching.
        /// </summary>
        [Event(519, Level = EventLevel.Error, Message = "DuplicateSubscriptionException")]
        public void DuplicateSubscriptionExceptionLog(string userId,string subscriptionDetails,string tenantId)
        {
            WriteEvent(519, userId,subscriptionDetails,tenantId);
        }

        [Event(520, Level = EventLevel.Error, Message = "InvalidSubscriptionException")]
        public void InvalidSubscriptionExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(520, userId, subscriptionDetails, tenantId);
        }

        [Event(521, Level = EventLevel.Error, Message = "InvalidDeliveryModeException")]
        public void InvalidDeliveryModeExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(521, userId, subscriptionDetails, tenantId);
        }

        [Event(522, Level = EventLevel.Error, Message = "InvalidEmailAddressException")]
        public void InvalidEmailAddressExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(522, userId, subscriptionDetails, tenantId);
        }

        [Event(523, Level = EventLevel.Error, Message = "InvalidMobileNumberException")]
        public void InvalidMobileNumberExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(523, userId, subscriptionDetails, tenantId);
        }

        [Event(524, Level = EventLevel.Error, Message = "UserNotFoundException")]
        public void UserNotFoundExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(524, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// Initiated events are Verbose and Completed events Informational, so a session enabled at
        /// Informational level records completions and errors but not the starts.
        /// </summary>
        [Event(525, Level = EventLevel.Verbose, Message = "AddSubscriptionInitiated")]
        public void AddSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(525, userId, subscriptionDetails, tenantId);
        }

        [Event(526, Level = EventLevel.Informational, Message = "AddSubscriptionCompleted")]
        public void AddSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(526, userId, subscriptionDetails, tenantId);
        }

        [Event(527, Level = EventLevel.Verbose, Message = "CancelSubscriptionInitiated")]
        public void CancelSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(527, userId, subscriptionDetails, tenantId);
        }

        [Event(528, Level = EventLevel.Informational, Message = "CancelSubscriptionCompleted")]
        public void CancelSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(528, userId, subscriptionDetails, tenantId);
        }

        [Event(529, Level = EventLevel.Verbose, Message = "UpdateSubscriptionInitiated")]
        public void UpdateSubscriptionInitiatedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(529, userId, subscriptionDetails, tenantId);
        }

        [Event(530, Level = EventLevel.Informational, Message = "UpdateSubscriptionCompleted")]
        public void UpdateSubscriptionCompletedLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(530, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// Ids 531 and 532 serve RetrieveSubscriptions, and ids 20006 and 20007 serve
        /// RetrieveSubscription; their messages read alike, so trace readers tell them apart by id.
        /// The count travels as text, so a result of three subscriptions arrives as "3".
        /// </summary>
        [Event(531, Level = EventLevel.Verbose, Message = "RetrieveSubscriptionInitiated")]
        public void RetrieveSubscriptionsInitiatedLog(string userId,string eventId, string tenantId)
        {
            WriteEvent(531, userId, eventId, tenantId);
        }

        [Event(532, Level = EventLevel.Informational, Message = "RetrieveSubscriptionCompleted")]
        public void RetrieveSubscriptionsCompletedLog(string userId, string eventId,string count, string tenantId)
        {
            WriteEvent(532, userId, eventId,count, tenantId);
        }
       
        [Event(533, Level = EventLevel.Error, Message = "SubscriptionNotFoundException")]
        public void SubscriptionNotFoundExceptionLog(string userId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(533, userId, subscriptionDetails, tenantId);
        }

        /// <summary>
        /// Ids from 20001 on form a second range, so a new event needs an id that is not taken in
        /// either range of this class.
        /// </summary>
        [Event(20001, Level = EventLevel.Error, Message = "InvalidTenantException")]
        public void InvalidTenantExceptionLog(string userId,string subscriptionDetails,string tenantId)
        {
            WriteEvent(20001, userId,subscriptionDetails, tenantId);
        }

        /// <summary>
        /// The activate and deactivate starts are logged at Informational, not Verbose like the
        /// other starts, so they show up in the same sessions as their completions.
        /// </summary>
        [Event(20002, Level = EventLevel.Informational, Message = "ActivateSubscriptionInitiated")]
        public void ActivateSubscriptionsInitiatedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20002, userId, eventId, count, tenantId);
        }

        [Event(20003, Level = EventLevel.Informational, Message = "ActivateSubscriptionCompleted")]
        public void ActivateSubscriptionsCompletedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20003, userId, eventId, count, tenantId);
        }

        [Event(20004, Level = EventLevel.Informational, Message = "DeactivateSubscriptionInitiated")]
        public void DeactivateSubscriptionsInitiatedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20004, userId, eventId, count, tenantId);
        }

        [Event(20005, Level = EventLevel.Informational, Message = "DeactivateSubscriptionCompleted")]
        public void DeactivateSubscriptionsCompletedLog(string userId, string eventId, string count, string tenantId)
        {
            WriteEvent(20005, userId, eventId, count, tenantId);
        }

        [Event(20006, Level = EventLevel.Verbose, Message = "RetrieveSubscriptionInitiated")]
        public void RetrieveSubscriptionInitiatedLog(string userId, string eventId, string tenantId)
        {
            WriteEvent(20006, userId, eventId, tenantId);
        }

        /// <summary>
        /// Event 20007 carries a text form of the retrieved result in its third field, where 532
        /// carries a count.
        /// </summary>
        [Event(20007, Level = EventLevel.Informational, Message = "RetrieveSubscriptionCompleted")]
        public void RetrieveSubscriptionCompletedLog(string userId, string eventId, string subscriptionDetails, string tenantId)
        {
            WriteEvent(20007, userId, eventId, subscriptionDetails, tenantId);
        }
    }
}
