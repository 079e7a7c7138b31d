/*
 * Turns one event context into outgoing notifications. ProcessNotification logs a start event,
 * looks up the event's details and picks the matching subscriptions. It then runs up to three
 * delivery passes, for SMS, fixed email and dynamic email; each filters subscriptions through
 * GetRecipients, builds a template message for that mode and hands it to the delivery manager.
 * Exceptions propagate out, so the completion event is written only when every pass finishes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Obrobex.Quarilia.Core.NotificationEngine.SubscriptionManager;
using Obrobex.Quarilia.Core.NotificationEngine.TemplateManager;
using Obrobex.Quarilia.Core.NotificationEngine.DeliveryManager;
using Obrobex.Quarilia.Core.NotificationEngine.Message;
using Obrobex.Quarilia.Core.EventManager;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class NotificationEngine
    {
        public void ProcessNotification(EventContext eventContext)
        {
            // The context's tenant is passed to every manager and to both log events; a null
            // context is logged under tenant 1.
            long tenantId = eventContext != null ? eventContext.TenantId : 1;
            try
            {
                // Logged before the null check, so a null context still produces a start event
                // with empty details.
                NotificationEngineEventSource.Log.ProcessNotificationInitiatedLog(Thread.CurrentPrincipal.Identity.Name, eventContext != null ? eventContext.ToString() : string.Empty, tenantId.ToString());

                if (eventContext != null)
                {
                    SubscriptionManager.SubscriptionManager subscriptionManager = new SubscriptionManager.SubscriptionManager(tenantId);
                    TemplateManager.TemplateManager templateManager = new TemplateManager.TemplateManager(tenantId);
                    DeliveryManager.DeliveryManager deliveryManager = new DeliveryManager.DeliveryManager(tenantId);
                    EventManager.EventManager eventManager = new EventManager.EventManager(tenantId);

                    EventSearchParameters eventSearchParameters = new EventSearchParameters();
                    eventSearchParameters.EventId = eventContext.EventId;
                    eventSearchParameters.TenantId = eventContext.TenantId;
                    IList<EventDetails> eventDetailsList = eventManager.GetEvents(eventSearchParameters, tenantId);

                    List<Subscription> subscriptions = null;

                    // Each iteration replaces subscriptions rather than adding to it, so only the
                    // last event detail decides which retrieval is used; with two details where
                    // the first notifies all and the second does not, the single-subscription
                    // result is kept.
                    foreach (EventDetails eventDetails in eventDetailsList)
                    {
                        if (eventDetails.NotifyAllSubscribers)
                        {
                            subscriptions = subscriptionManager.RetrieveSubscriptions(eventContext);
                        }
                        else
                        {
                            subscriptions = subscriptionManager.RetrieveSubscription(eventContext);
                        }
                    }

                    // RetrieveSubscriptions gives null for an event without subscriptions; nothing
                    // is then sent.
                    subscriptions = subscriptions ?? new List<Subscription>();
                    List<Recipient> recipients;

                    #region SMS Message

                    //get cell numbers from users and construct a recipient object with deliveryMode = static mobileNo
                    if (subscriptions.Exists(subscription => subscription.DeliveryMethod.Equals(DeliveryMode.SMS)))
                    {                                                                           
                        try
                        {
                            recipients = GetRecipients(subscriptions, DeliveryMode.SMS);

                            if (recipients != null && recipients.Count > 0)
                            {
                                // Message text comes from the template manager for the SMS mode;
                                // recipients are attached afterwards, replacing whatever the
                                // message held.
                                Message.Message message = templateManager.ConstructMessage(eventContext, DeliveryMode.SMS, false);
                                message.Recipients = recipients;
                                deliveryManager.SendSMS(message, tenantId);
                            }
                        }
                        catch (Exception )
                        {
                            // A bare throw rethrows with the original stack trace, so a failure
                            // here reaches the outer handler and skips the remaining passes and
                            // the completion log.
                            throw;
                        }
                    }

                    #endregion

                    #region Email Message

                    //get email addresses from users and construct a recipient object with deliveryMode = static emailAddress
                    if (subscriptions.Exists(subscription => subscription.DeliveryMethod.Equals(DeliveryMode.Email)))
                    {
                       try
                        {
                            recipients = GetRecipients(subscriptions, DeliveryMode.Email);

                            if (recipients != null && recipients.Count > 0)
                            {
                                Message.Message message = templateManager.ConstructMessage(eventContext, DeliveryMode.Email, true);
                                message.Recipients = recipients;
                                // Fixed and dynamic email go through the same SendEmail call; the
                                // two passes differ only in the mode given to GetRecipients and to
                                // the template manager.
                                deliveryManager.SendEmail(message, tenantId);
                            }
                        }
                        catch (Exception ) 
                        {
                            throw;
                        }
                    }
                    #endregion

                    #region Dynamic Email Message

                    // Runs after the SMS and fixed-email passes, so a failure in either of them
                    // means dynamic-email subscribers receive nothing.
                    if (subscriptions.Exists(subscription => subscription.DeliveryMethod.Equals(DeliveryMode.DynamicEmail)))
                    {
                        try
                        {
                            recipients = GetRecipients(subscriptions, DeliveryMode.DynamicEmail);
                            if (recipients != null && recipients.Count > 0)
                            {
                                Message.Message message = templateManager.ConstructMessage(eventContext, DeliveryMode.DynamicEmail, true);
                                message.Recipients = recipients;
                                deliveryManager.SendEmail(message, tenantId);
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                    #endregion
                }

                // Reached only if no pass threw; with a null context it follows the start event
                // directly, with nothing sent.
                NotificationEngineEventSource.Log.ProcessNotificationCompletedLog(Thread.CurrentPrincipal.Identity.Name, eventContext != null ? eventContext.ToString() : string.Empty, tenantId.ToString());
                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a new list, in subscription order, with one recipient per subscription whose
        /// DeliveryMethod equals the given mode, or an empty list when none match.
        /// </summary>
        private static List<Recipient> GetRecipients(List<Subscription> subscriptions, DeliveryMode deliveryMode)
        {
            List<Recipient> recipients = new List<Recipient>();
            try
            {               
                foreach (Subscription subscription in subscriptions)
                {
                    if (subscription.DeliveryMethod.Equals(deliveryMode))
                    {
                        // All three contact fields are copied whatever the mode; an SMS
                        // subscription with both a mobile number and an email address yields a
                        // recipient carrying both.
                        recipients.Add(new Recipient { UserName = subscription.UserName, MobileNumber = subscription.MobileNumber, EmailAddress = subscription.EmailAddress });
                    }
                }
                // Subscriptions for the same user are not merged, so that user appears once per
                // matching subscription.
                return recipients;
            }
            catch (Exception ) 
            {
                throw;
            }
        }
    }
}
