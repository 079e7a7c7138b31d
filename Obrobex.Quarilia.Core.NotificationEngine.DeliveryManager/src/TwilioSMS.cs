/*
 * Sends a message body to every mobile number of each recipient through the Twilio REST client,
 * using the tenant's "Twilio" settings for account SID, auth token and sender number. The public
 * SendSMS logs the start, calls SendSMSNotification, and turns a false result into
 * SMSDeliveryFailureException. That exception is caught locally and retried up to
 * MaximumRetryAttempts times, RetryTime milliseconds apart, and is thrown again unless a retry
 * succeeds. In SendSMSNotification, an error response leads to rounds that resend the numbers not
 * delivered yet until one round delivers them all; otherwise the method throws
 * SMSGatewayUnreachableException. The public method does not catch that exception, so it
 * propagates out.
 */
using Obrobex.Quarilia.Core.NotificationEngine.Message;
using System;
using System.Linq;
using System.Collections.Generic;
using Twilio;
using System.Configuration;
using System.Threading;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class TwilioSMS : ISMSNotificationProvider
    {
        SqlConfigurationManager configManager = new SqlConfigurationManager();
        Helper helper = new Helper();

        public bool SendSMS(Message.Message message,long tenantId)
        {
            bool isSuccess = false;
            try
            {
                DeliveryManagerEventSource.Log.SendSMSNotificationInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                // A false result only happens when no number was sent at all, because any error
                // response throws instead of returning.
                isSuccess = SendSMSNotification(message, tenantId);
                if (!isSuccess)
                {
                    DeliveryManagerEventSource.Log.SMSDeliveryFailureExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw new SMSDeliveryFailureException(tenantId);
                }
            }
            catch (SMSDeliveryFailureException)
            {
                for (int i = 0; !isSuccess && i < Convert.ToInt16(ConfigurationManager.AppSettings["MaximumRetryAttempts"]); i++)
                {
                    Thread.Sleep(Convert.ToInt16(ConfigurationManager.AppSettings["RetryTime"]));
                    DeliveryManagerEventSource.Log.SendSMSNotificationInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    // Each round overwrites isSuccess, and the first round that succeeds ends the
                    // loop.
                    isSuccess = SendSMSNotification(message, tenantId);
                }
                // When no round succeeded, the exception is thrown again to the caller.
                if (!isSuccess) throw new SMSDeliveryFailureException(tenantId);
            }
            return isSuccess;
        }

        private bool SendSMSNotification(Message.Message message,long tenantId)
        {
            bool isSuccess = false;
            // The values are read from section "Twilio" for this tenant and turned into strings
            // with ToString.
            string accountSid = configManager.GetConfigurationItem("TwilioAccountSid",tenantId,"Twilio").ToString();
            string authToken = configManager.GetConfigurationItem("TwilioAuthToken",tenantId,"Twilio").ToString();
            string fromMobileNumber = configManager.GetConfigurationItem("TwilioFrom",tenantId,"Twilio").ToString();
            string[] mobileNumbers;
            List<string> delivered = new List<string>();
            // A single client serves every number and every retry in this call.
            var twilio = new TwilioRestClient(accountSid, authToken);

            try
            {
                foreach (Recipient rec in message.Recipients)
                {
                    mobileNumbers = rec.MobileNumber.ToArray();
                    foreach (string mobileNumber in mobileNumbers)
                    {
                        // Sends one message from the configured sender to this number; an API
                        // error is reported through RestException on the returned message.
                        var response = twilio.SendSmsMessage(fromMobileNumber, mobileNumber, message.MessageBody);

                        // The first error stops the loop: numbers before it were already sent and
                        // logged, and numbers after it were not yet tried.
                        if (response.RestException != null)
                        {
                            DeliveryManagerEventSource.Log.SMSGatewayUnreachableExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                            throw new SMSGatewayUnreachableException(tenantId);
                        }
                        else
                        {
                            isSuccess = true;
                            delivered.Add(mobileNumber);
                            DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                        }
                    }
                }
            }
            catch (SMSGatewayUnreachableException)
            {
                isSuccess = false;
                for (int i = 0; !isSuccess && i < Convert.ToInt16(ConfigurationManager.AppSettings["MaximumRetryAttempts"]); i++)
                {
                    Thread.Sleep(Convert.ToInt16(ConfigurationManager.AppSettings["RetryTime"]));
                    ConfigurationManager.GetSection("Twilio");
                    // Each round resends to the numbers not delivered yet, and a round in which
                    // none fails ends the retries.
                    isSuccess = true;
                    foreach (Recipient rec in message.Recipients)
                    {
                        mobileNumbers = rec.MobileNumber.Except(delivered).ToArray();
                        foreach (string mobileNumber in mobileNumbers)
                        {
                            DeliveryManagerEventSource.Log.SendSMSNotificationInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                            var response = twilio.SendSmsMessage(fromMobileNumber, mobileNumber, message.MessageBody);
                            if (response.RestException != null)
                            {
                                // A failed number is only recorded here, and the round continues
                                // with the remaining numbers.
                                isSuccess = false;
                            }
                            else
                            {
                                delivered.Add(mobileNumber);
                                DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                            }
                        }
                    }
                }
                // When the rounds end with a number still failing, the method throws, and the
                // public SendSMS does not catch this exception type.
                if (!isSuccess) throw new SMSGatewayUnreachableException(tenantId);
            }

            return isSuccess;
        }
    }
}
