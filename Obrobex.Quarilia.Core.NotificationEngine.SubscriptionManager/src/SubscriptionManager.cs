/*
 * Wraps a subscription repository, resolved for one tenant, with validation, tenant checks and
 * tracing. Add, cancel and update log a start event, let the subscription validate itself against
 * the tenant given to the constructor, call the repository only if validation passes, then log
 * completion and return true. The two retrieve methods and the activate and deactivate methods
 * instead check the tenant id carried by each event context, throwing InvalidTenantException when
 * it is not positive. Remove forwards straight to the repository. Every method depends on the
 * repository and helper that the constructor creates.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Threading;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;

namespace Obrobex.Quarilia.Core.NotificationEngine.SubscriptionManager
{
    /// <summary>
    /// SubscriptionManager class contains all operation related to subscriptions
    /// </summary>
    public class SubscriptionManager
    {
        #region private Variable Declaration

        /// <summary>
        /// Resolved once in the constructor and used by every operation; this class never replaces
        /// it.
        /// </summary>
        private ISubscriptionRepository subscriptionRepository;
        /// <summary>
        /// Turns subscriptions into JSON text for the trace payloads of add, cancel and update, and
        /// is used for nothing else here.
        /// </summary>
        private Helper helper;
        /// <summary>
        /// The tenant given to the constructor. Add, cancel and update validate and log against it,
        /// while the retrieve methods use the tenant inside the event context instead.
        /// </summary>
        long tenantId;

        #endregion private Variable Declaration

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        [InjectionConstructor]
        public SubscriptionManager(long tenantId)
        {
            // The resolver receives this tenant id, and RegisterObject runs on that same resolver
            // before Resolve, so resolution happens only after the registration step.
            DependencyResolver dependencyResolver = new DependencyResolver(tenantId);
            this.tenantId = tenantId;
            dependencyResolver.RegisterObject();
            //SubscriptionRepository Initialization
            subscriptionRepository = (ISubscriptionRepository)dependencyResolver.Resolve(typeof(ISubscriptionRepository));
            helper = new Helper();
        }

        #endregion Constructors

        #region Add Subscription

        /// <summary>
        /// AddSubscription Method calls SubscriptionRepository add subscription method
        /// </summary>
        /// <param name="subscription">Subscription object</param>
        public bool AddSubscription( Subscription subscription)
        {            
            // The start event is written before validation, so it appears even for subscriptions
            // that fail. The user comes from the thread's current principal, and the tenant comes
            // from the constructor, not from the subscription.
            SubscriptionManagerEventSource.Log.AddSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
            
            try
            {
                //validate the values before adding the subscription
                if (subscription.Validate(subscription,tenantId))
                {
                    // Validate is called on the subscription with itself and the manager's tenant.
                    // When it returns false the repository is skipped, yet the code below still
                    // logs completion and returns true, so true means only that no exception
                    // escaped.
                    subscriptionRepository.AddSubscription(subscription);
                }
                SubscriptionManagerEventSource.Log.AddSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                return true;
            }
            catch (DuplicateSubscriptionException)
            {
                // Each catch rethrows with a bare throw, which keeps the original stack trace, so
                // validation and repository exceptions reach the caller unchanged.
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
        }

        #endregion Add Subscription

        #region Cancel Subscription

        /// <summary>
        /// CancelSubscription Method calls SubscriptionRepository cancel subscription method
        /// </summary>
        public bool CancelSubscription(Subscription subscription)
        {
            // Cancel follows the add pattern: a start event, validation against the constructor's
            // tenant, and a repository call only on success, then completion and true even when
            // validation returned false.
            SubscriptionManagerEventSource.Log.CancelSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
            try
            {
                //validate the values before cancelling the subscription
                if (subscription.Validate(subscription,tenantId))
                {
                    subscriptionRepository.CancelSubscription(subscription);
                }
                
                    SubscriptionManagerEventSource.Log.CancelSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                    return true;
                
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

        #endregion Cancel Subscription

        #region Update Subscription

        /// <summary>
        /// UpdateSubscription Method calls SubscriptionRepository Update subscription method
        /// </summary>
        public bool UpdateSubscription(Subscription subscription)
        {
            // Update runs the same Validate call as add before the repository sees the change, so
            // an update must satisfy the same rules as a new subscription.
            SubscriptionManagerEventSource.Log.UpdateSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
            try
            {
                //validate the values before updating the subscription
                if (subscription.Validate(subscription, tenantId))
                {
                    subscriptionRepository.UpdateSubscription(subscription);
                }
                SubscriptionManagerEventSource.Log.UpdateSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                return true;
            }
            catch (SubscriptionNotFoundException)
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
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Update Subscription

        #region Retrieve Subscription

        /// <summary>
        /// RetrieveSubscription Method calls SubscriptionRepository RetrieveSubscription method
        /// </summary>
        public List<Subscription> RetrieveSubscriptions(EventContext eventContext)
        {
            // This local shadows the tenantId field, so the checks and log text here use the
            // tenant in the event context, which may differ from the one this manager was built
            // with.
            long tenantId = eventContext.TenantId;
            SubscriptionManagerEventSource.Log.RetrieveSubscriptionsInitiatedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), tenantId.ToString());
            try
            {
                // Zero and negative tenants are rejected before the repository is called; for
                // example, a context with TenantId 0 throws InvalidTenantException and no
                // completion event is written.
                if (tenantId > 0)
                {
                    List<Subscription> subscriptions = subscriptionRepository.RetrieveSubscriptions(eventContext);
                    // The count is logged as text, with "0" when the repository returns null; five
                    // subscriptions give "5".
                    SubscriptionManagerEventSource.Log.RetrieveSubscriptionsCompletedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), (subscriptions != null ? subscriptions.Count.ToString() : "0"), tenantId.ToString());
                    return subscriptions;
                }
                else
                {
                    // This throw is caught by the InvalidTenantException handler below and
                    // rethrown unchanged to the caller.
                    throw new InvalidTenantException((long)ErrorIds.InvalidTenant);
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
            catch (InvalidTenantException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// RetrieveSubscription Method calls SubscriptionRepository RetrieveSubscription method
        /// </summary>
        public List<Subscription> RetrieveSubscription(EventContext eventContext)
        {
            // Same flow as RetrieveSubscriptions, but it goes through the repository's
            // RetrieveSubscription and the 20006 and 20007 events, and it logs a text form of the
            // result list instead of a count.
            long tenantId = eventContext.TenantId;
            SubscriptionManagerEventSource.Log.RetrieveSubscriptionInitiatedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), tenantId.ToString());
            try
            {
                if (tenantId > 0)
                {
                    List<Subscription> subscriptions = subscriptionRepository.RetrieveSubscription(eventContext);
                    SubscriptionManagerEventSource.Log.RetrieveSubscriptionCompletedLog(Thread.CurrentPrincipal.Identity.Name, eventContext.ToString(), subscriptions.ToString(), tenantId.ToString());
                    return subscriptions;
                }
                else
                {
                    throw new InvalidTenantException((long)ErrorIds.InvalidTenant);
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
            catch (InvalidTenantException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Retrieve Subscription
              

        #region Activate And Deactivate subscriptions 

        /// <summary>
        /// ActivateSubscription Method calls SubscriptionRepository ActivateSubscription method
        /// </summary>
        public bool ActivateSubscriptions(List<EventContext> eventContextList)
        {
            // Stays false unless the repository call completes and reports activation.
            bool isActivated = false;
            try
            {
                // All contexts are checked before the repository is called, so one bad tenant
                // stops the whole batch: with tenants 5, 7 and 0, the third throws and this call
                // activates nothing. An empty list passes the loop and goes to the repository as
                // is.
                foreach (EventContext eventContext in eventContextList)
                {
                    if (eventContext.TenantId <= 0)
                    {
                        throw new InvalidTenantException((long)ErrorIds.InvalidTenant);
                    }
                }
                isActivated = subscriptionRepository.ActivateSubscriptions(eventContextList);                               

            }
            catch (SubscriptionNotFoundException)
            {
                throw;
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (InvalidTenantException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            // Any exception, including one thrown by the loop over a null list, reaches the
            // caller, so false comes only from the repository's answer.
            return isActivated; 
        }

        /// <summary>
        /// DeactivateSubscription Method calls SubscriptionRepository DeactivateSubscription method
        /// </summary>
        public bool DeactivateSubscriptions(List<EventContext> eventContextList)
        {
            // Deactivation mirrors activation: the same per-context tenant check and the same
            // rethrown exceptions.
            bool isDeactivated = false ;
            try
            {
                foreach (EventContext eventContext in eventContextList)
                {
                    if (eventContext.TenantId <= 0)
                    {
                        throw new InvalidTenantException((long)ErrorIds.InvalidTenant);
                    }
                }
                // The repository decides what true means for the batch; when nothing throws, this
                // method returns its answer unchanged.
                isDeactivated = subscriptionRepository.DeactivateSubscriptions(eventContextList);
            }
            catch (SubscriptionNotFoundException)
            {
                throw;
            }
            catch (SubscriptionRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (InvalidTenantException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return isDeactivated ; 
        }

        #endregion Activate And Deactivate subscriptions
       
        #region Remove Subscription

        /// <summary>
        /// Remove Subscription Method calls SubscriptionRepository Remove subscription method
        /// </summary>
        public void RemoveSubscription(Subscription subscription)
        {
            // Removal goes to the repository without Validate, a tenant check or trace events, and
            // any exception is rethrown as is.
            try
            {
                subscriptionRepository.RemoveSubscription(subscription);
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion Remove Subscription
    }
}
