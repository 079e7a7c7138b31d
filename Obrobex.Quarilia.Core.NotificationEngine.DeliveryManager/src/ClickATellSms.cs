/*
 * Sends one SMS text to every mobile number of every recipient, with one HTTP GET per number to
 * the tenant's configured gateway URL. SendSMS puts the tenant's user, password and api_id on the
 * shared WebClient's query string, logs the start and calls SendSMSNotification, which calls
 * SendingSMSNotification to issue the requests. The credentials must be added before the inner
 * methods run, because those methods set only "to" and "text". Each of the two outer levels
 * catches its own failure exception and retries, sleeping RetryTime milliseconds for up to
 * MaximumRetryAttempts passes read from app settings, until a pass succeeds. A pass requests only
 * the numbers that no earlier pass delivered.
 */
using System;
using System.Configuration;
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System.Linq;
    //ClickATell API url is not stable and sometimes it fails to even respond
    //It is a third party sms gateway and intially configured to contact that gateway get SMS sent.
    //In case if it fails to initiate sending SMS, a new request is generated after the configured retry time.
    //A retry counter is maintained, where the number of attempts can be configured through web.config.
    public sealed class ClickATellSms:ISMSNotificationProvider, IDisposable
    {
        /// <summary>
        /// Shared by every method: the headers and query-string values set in SendSMS stay on it
        /// for all later requests made by this instance.
        /// </summary>
        System.Net.WebClient client = new System.Net.WebClient();
        Obrobex.Quarilia.Framework.Core.ConfigurationManager.SqlConfigurationManager configManager = new Framework.Core.ConfigurationManager.SqlConfigurationManager();
        Helper helper = new Helper();
        /// <summary>
        /// The numbers this instance has delivered, which a retry pass does not request again.
        /// </summary>
        System.Collections.Generic.List<string> deliveredNumbers = new System.Collections.Generic.List<string>();

        /// <summary>
        /// This method intially tries to send message.
        /// Incase cannot connect to SMS Gateway , simple retry logic is initiated.
        /// </summary>
        public bool SendSMS(Message.Message message, long tenantId)
        {
            bool result = false;
            
            // Credentials and the api id are read per tenant from the ClickATell section, so one
            // class serves every tenant.
            string userName = configManager.GetConfigurationItem("ClickATellUser", tenantId, "ClickATell").ToString();
            string password = configManager.GetConfigurationItem("ClickATellPassword", tenantId, "ClickATell").ToString();
            string apiId = configManager.GetConfigurationItem("ClickATellApi_Id", tenantId, "ClickATell").ToString();
        
            client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
            client.QueryString.Add("user", userName);
            client.QueryString.Add("password", password);
            client.QueryString.Add("api_id", apiId);
            
            try
            {
                DeliveryManagerEventSource.Log.SendSMSNotificationInitiatedLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                result = SendSMSNotification(message, tenantId);
            }
            catch (SMSDeliveryFailureException)
            {
                //Retry logic
                for (int retryAttempt = 0; !result && retryAttempt < Convert.ToInt16(ConfigurationManager.AppSettings["MaximumRetryAttempts"]); retryAttempt++)
                {
                    // Both settings come from app settings, not tenant configuration.
                    // Convert.ToInt16 turns a missing key into 0, so no retry runs. RetryTime
                    // "2000" waits two seconds before each attempt, and a value above 32767 throws
                    // OverflowException.
                    System.Threading.Thread.Sleep(Convert.ToInt16(ConfigurationManager.AppSettings["RetryTime"]));
                    result = SendSMSNotification(message, tenantId);
                }
                if (!result)
                {
                    DeliveryManagerEventSource.Log.SMSDeliveryFailureExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw new SMSDeliveryFailureException(tenantId);
                }
            }
            // Reached only when no exception escaped, so the client is disposed after a completed
            // send.
            Dispose();
            return result;
        }

        //Sending SMS Notification.
        private bool SendSMSNotification(Message.Message message, long tenantId)
        {
            bool result = false;
            try
            {
               
                // Any exception from the send other than SMSGatewayUnreachableException goes
                // straight to SendSMS. True means every number was delivered without an exception.
                SendingSMSNotification(message, tenantId);
                result = true;
                DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());    
            }   
            catch(SMSGatewayUnreachableException)
            {
                //Retry logic
                for (int retryAttempt = 0; !result && retryAttempt < Convert.ToInt16(ConfigurationManager.AppSettings["MaximumRetryAttempts"]); retryAttempt++)
                {
                    // Each resend covers the numbers that are not delivered yet; the first pass
                    // that delivers them all ends the retries.
                    System.Threading.Thread.Sleep(Convert.ToInt16(ConfigurationManager.AppSettings["RetryTime"]));
                    try
                    {
                        SendingSMSNotification(message, tenantId);
                        result = true;
                    }
                    catch (SMSGatewayUnreachableException)
                    {
                    }
                }
                if (!result)
                {
                    DeliveryManagerEventSource.Log.SMSGatewayUnreachableExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw;
                }
            }
            return result;
        }

        //Properly sending the SMS Notification
        private void SendingSMSNotification(Message.Message message, long tenantId)
        {
          
            string smsApiURL = configManager.GetConfigurationItem("ClickATellUrl", tenantId, "ClickATell").ToString();
            try
            { 
                
                foreach (var userDetails in message.Recipients)
                {
                    // Each entry of the recipient's MobileNumber collection gets its own request.
                    var mobileNumbers = userDetails.MobileNumber.ToArray();
                    foreach(var toPhoneNumber in mobileNumbers.Except(deliveredNumbers))
                    {
                        // The indexer replaces the value instead of appending, so each request
                        // carries only the current number and text, alongside the credentials
                        // added in SendSMS.
                        client.QueryString["to"] = Uri.EscapeDataString(toPhoneNumber);
                        client.QueryString["text"] = Uri.EscapeDataString(message.MessageBody);

                        // OpenRead sends a GET with the query string attached. The response body
                        // is read to the end and discarded, so success means only that no
                        // exception was raised.
                        using (var data = client.OpenRead(smsApiURL))
                        using (var reader = new System.IO.StreamReader(data))
                        {
                            reader.ReadToEnd();
                        }
                        deliveredNumbers.Add(toPhoneNumber);
                        // Logged once per number, on top of the completed event that
                        // SendSMSNotification logs after the loop.
                        DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString()); 
                    }
                }
            }
            catch (System.Net.WebException)
            {
                // A gateway that is down, times out or answers with an HTTP error status.
                throw new SMSGatewayUnreachableException(tenantId);
            }
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
