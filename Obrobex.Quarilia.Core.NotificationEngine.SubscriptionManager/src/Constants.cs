/*
 * Holds the string keys and one numeric value shared across the subscription manager. The
 * exception names equal the resource keys that the exception classes pass to the resource provider
 * under the category "Exception". The log names come in initiated and completed pairs, one pair
 * per operation. Nothing here reads or changes state. The values are compile-time constants, so
 * callers in other assemblies keep the old value until they are rebuilt.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Constants
    {
        //Exceptions
        public const string DUPLICATESUBSCRIPTIONEXCEPTION = "DuplicateSubscriptionException";
        public const string INVALIDSUBSCRIPTIONEXCEPTION = "InvalidSubscriptionException";
        public const string INVALIDDELIVERYMODEEXCEPTION = "InvalidDeliveryModeException";
        public const string INVALIDEMAILADDRESSEXCEPTION = "InvalidEmailAddressException";
        public const string INVALIDMOBILENUMBEREXCEPTION = "InvalidMobileNumberException";
        public const string USERNOTFOUNDEXCEPTION = "UserNotFoundException";

        //LOGS
        public const string ADDSUBSCRIPTIONINITIATED = "AddSubscriptionInitiated";
        /// <summary>
        /// Each operation has an Initiated and a Completed name; only the activate and deactivate
        /// pairs carry a LOG suffix on the constant name, and their values do not.
        /// </summary>
        public const string ADDSUBSCRIPTIONCOMPLETED = "AddSubscriptionCompleted";
        public const string CANCELSUBSCRIPTIONINITIATED = "CancelSubscriptionInitiated";
        public const string CANCELSUBSCRIPTIONCOMPLETED = "CancelSubscriptionCompleted";
        public const string UPDATESUBSCRIPTIONINITIATED = "UpdateSubscriptionInitiated";
        public const string UPDATESUBSCRIPTIONCOMPLETED = "UpdateSubscriptionCompleted";
        public const string RETRIEVESUBSCRIPTIONSINITIATED = "RetrieveSubscriptionsInitiated";
        public const string RETRIEVESUBSCRIPTIONSCOMPLETED = "RetrieveSubscriptionsCompleted";
        public const string RETRIEVESUBSCRIPTIONINITIATED = "RetrieveSubscriptionInitiated";
        public const string RETRIEVESUBSCRIPTIONCOMPLETED = "RetrieveSubscriptionCompleted";
        public const string ACTIVATESUBSCRIPTIONINITIATEDLOG = "ActivateSubscriptionInitiated";
        public const string ACTIVATESUBSCRIPTIONCOMPLETEDLOG = "ActivateSubscriptionCompleted";
        public const string DEACTIVATESUBSCRIPTIONINITIATEDLOG = "DeactivateSubscriptionInitiated";
        public const string DEACTIVATESUBSCRIPTIONCOMPLETEDLOG = "DeactivateSubscriptionCompleted";

        /// <summary>
        /// This constant and the repository and tenant ones below sit after the log block, but they
        /// are exception keys like those above.
        /// </summary>
        public const string SUBSCRIPTIONNOTFOUNDEXCEPTION = "SubscriptionNotFoundException";
        public const string SEARCHSUBSCRIPTIONINITIATED = "SearchSubscriptionInitiated";
        public const string SEARCHSUBSCRIPTIONCOMPLETED = "SearchSubscriptionCompleted";
        public const string SUBSCRIPTIONREPOSITORYNOTACCESSIBLEEXCEPTION = "SubscriptionRepositoryNotAccessibleException";
        public const string INVALIDTENANTEXCEPTION = "InvalidTenantException";
        /// <summary>
        /// Declared as int, while constructors such as DependencyResolver's take a long tenant id;
        /// it widens implicitly when passed.
        /// </summary>
        public const int TENANTID = 1;
        /// <summary>
        /// Same value as the resource category string that every exception's Message passes to
        /// GetResource.
        /// </summary>
        public const string EXCEPTION = "Exception";
        
    }
}
