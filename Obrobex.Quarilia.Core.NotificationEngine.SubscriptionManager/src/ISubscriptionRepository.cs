using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Linq;
using Obrobex.Quarilia.Core.EventManager.Repository;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// This interface provides the method signatures for data access operations used by Subscription Manager
    /// </summary> 
    public interface ISubscriptionRepository
    {
        /// <summary>
        /// This method is used to call the stored procedure responsible for adding a subscription
        /// </summary>
        /// <param name="s">The subscription to be added to the database</param>
        /// <returns>true if the subscription was added successfully, false if any exception occurred or if the add operation did not return 1</returns>
        bool AddSubscription(Subscription s);

        /// <summary>
        /// This method is used to call the stored procedure responsible for cancelling a subscription
        /// </summary>
        /// <param name="s">The subscription to be cancelled in the database</param>
        /// <returns>true if the subscription was cancelled successfully, false if any exception occurred or if the cancel operation did not return 1</returns>
        bool CancelSubscription(Subscription s);

        /// <summary>
        /// This method is used to call the stored procedure responsible for editing a subscription
        /// </summary>
        /// <param name="s">The subscription to be modified in the database</param>
        /// <returns>true if the subscription was updated successfully, false if any exception occurred or if the update operation did not return 1</returns>
        bool UpdateSubscription(Subscription s);

        /// <summary>
        /// This method is used to call the stored procedure responsible for retrieving subscriptions for a given client and event number
        /// </summary>
        /// <param name="eventContext">The eventContext for which the subscription has to be returned</param>
        /// <returns>a List containing subscriptions whose StateCode and StatusCode exist in Subscription state enumeration in Obrobex.Quarilia.Core.EventContext</returns> 
        List<Subscription> RetrieveSubscriptions(EventContext eventContext);

        /// <summary>
        /// This method is used to call the stored procedure responsible for retrieving a subscription with an active state code for a given client and event number
        /// </summary>
        /// <param name="eventContext">The eventContext for which the subscription has to be returned</param>       
        /// <returns>a List containing subscriptions whose StateCode exists in Subscription state enumeration in Obrobex.Quarilia.Core.EventContext but not contained by any inactive status code</returns>
        List<Subscription> RetrieveSubscription(EventContext eventContext);

        /// <summary>
        /// This method is used to call the stored procedure responsible for activating a subscription
        /// </summary>
        /// <param name="eventContextList">A List of eventContexts whose Subscriptions are to be activated in the database</param>
        /// <returns>true if the subscription was updated successfully, false if any exception occurred or if the activate operation did not return 1</returns>
        bool ActivateSubscriptions(List<EventContext> eventContextList);

        /// <summary>
        /// This method is used to call the stored procedure responsible for deactivating a subscription
        /// </summary>
        /// <param name="eventContextList">A List of eventContexts whose Subscriptions are to be deactivated in the database</param>
        /// <returns>true if the subscription was updated successfully, false if any exception occurred or if the deactivate operation did not return 1</returns>
        bool DeactivateSubscriptions(List<EventContext> eventContextList);

        /// <summary>
        /// This method is used to call the stored procedure responsible for searching a subscription on the basis of client and datasource
        /// </summary>
        /// <param name="subscription">a Subscription object populated with datasource and client</param>
        /// <returns>true if the subscription was found in the database, false if any exception occurred or if the search operation did not return 1 or if there are no rows in the resultset</returns>
        bool SearchSubscription(Subscription subscription);

        /// <summary>
        /// This method is used to call the stored procedure responsible for removing a subscription on the basis of datasource and client
        /// </summary>
        /// <param name="subscription">a Subscription object populated with datasource and client</param>
        void RemoveSubscription(Subscription subscription);

    }

}
