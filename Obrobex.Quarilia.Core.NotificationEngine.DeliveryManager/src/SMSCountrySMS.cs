/*
 * Sends a message body to each mobile number of every recipient by posting a URL-encoded form to a
 * gateway URL and reading the gateway's plain-text reply. The user, password, message type, DR
 * flag and URL come from the tenant's "SMSCountrySMS" configuration. The public SendSMS calls the
 * private overload once per number, then maps the reply text to success logging or to one of two
 * exceptions. Each exception is caught by a retry handler that sleeps RetryTime between up to
 * MaximumRetryAttempts rounds, sends to the numbers not delivered yet with the same tenant values,
 * and throws the same exception type again unless a round delivers to every number.
 */
using Obrobex.Quarilia.Core.NotificationEngine.Message;
using System;
using System.Linq;
using System.Net;
using System.IO;

using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using System.Configuration;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class SMSCountrySMS : ISMSNotificationProvider
    {
        /// <summary>
        /// Per-tenant configuration source, read for the four send values here and again for the
        /// URL on every single send.
        /// </summary>
        SqlConfigurationManager configManager = new SqlConfigurationManager();
        Helper helper = new Helper();
        WebProxy proxy;
        public bool SendSMS(Message.Message message, long tenantId)
        {
            bool isSuccess = false;
            string[] mobileNumbers;
            string user = null;
            string password = null;
            string mtype = null;
            string dr = null;
            string finalResult;
            string reply;
            System.Collections.Generic.List<string> delivered = new System.Collections.Generic.List<string>();
            try
            {
                // Each item is looked up by key, tenant and section "SMSCountrySMS", and converted
                // with ToString.
                user = configManager.GetConfigurationItem("SMSCountryUser", tenantId, "SMSCountrySMS").ToString();
                password = configManager.GetConfigurationItem("SMSCountryPassword", tenantId, "SMSCountrySMS").ToString();
                mtype = configManager.GetConfigurationItem("SMSCountryMtype", tenantId, "SMSCountrySMS").ToString();
                dr = configManager.GetConfigurationItem("SMSCountryDR", tenantId, "SMSCountrySMS").ToString();

                // Starting empty means that when there are no recipients or no numbers, none of
                // the reply checks below match, so nothing is thrown and the method returns false.
                finalResult = string.Empty;
                foreach (Recipient rec in message.Recipients)
                {
                    // The numbers are copied into an array before they are iterated.
                    mobileNumbers = rec.MobileNumber.ToArray();
                    foreach (string mobileNumber in mobileNumbers)
                    {
                        // finalResult keeps the first reply that is not a success, so after both
                        // loops any failed number decides the outcome; the delivered numbers are
                        // not sent again by the retry rounds.
                        reply = SendSMS(user, password, mobileNumber, message.MessageBody, mtype, dr, tenantId);
                        if (reply.Equals("Delivery Report Received Successfully.")) delivered.Add(mobileNumber);
                        if (finalResult.Length == 0 || finalResult.Equals("Delivery Report Received Successfully.")) finalResult = reply;
                    }
                }
                // This is an exact, case-sensitive match on the gateway's reply text, so any extra
                // whitespace or different wording falls through to the next checks.
                if (finalResult.Equals("Delivery Report Received Successfully."))
                {
                    isSuccess = true;
                    DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                }
                else if (finalResult.Equals("No ACCESS Permission."))
                {
                    // A permission-denied reply is logged as gateway unreachable and thrown, so
                    // control passes to the first catch block below.
                    DeliveryManagerEventSource.Log.SMSGatewayUnreachableExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw new SMSGatewayUnreachableException(tenantId);
                }
                else if (finalResult.Equals("Invalid User Name") || finalResult.Equals("Your Account not activated. Please contact Webmaster!!") || finalResult.Equals("Invalid Password!!") || finalResult.Equals("Invalid Data") || finalResult.Equals("Insufficient Balance!!! Please Buy SMS Credits") || finalResult.Equals("Invalid mobile number(s) given") || finalResult.Equals("SMS message(s) not sent") || finalResult.Equals("Mobile number has opted not to receive any sms"))
                {
                    // These account, balance, data and number errors are logged as delivery
                    // failures and retried by the second catch block; any reply not listed
                    // anywhere returns false without throwing.
                    DeliveryManagerEventSource.Log.SMSDeliveryFailureExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                    throw new SMSDeliveryFailureException(tenantId);
                }
            }
            catch (SMSGatewayUnreachableException)
            {
                string result = string.Empty;
                // Logs a new initiation before the retry rounds begin.
                DeliveryManagerEventSource.Log.SendSMSNotificationInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                // The bound is re-read and converted on every pass: a missing setting converts to
                // 0, giving no retries, and a non-numeric value throws FormatException.
                for (int i = 0; !isSuccess && i < Convert.ToInt16(ConfigurationManager.AppSettings["MaximumRetryAttempts"]); i++)
                {
                    // This is a pause in milliseconds; because the value is converted to Int16, a
                    // setting above 32767 throws OverflowException.
                    Thread.Sleep(Convert.ToInt16(ConfigurationManager.AppSettings["RetryTime"]));
                    foreach (Recipient rec in message.Recipients)
                    {
                        mobileNumbers = rec.MobileNumber.Except(delivered).ToArray();
                        foreach (string mobileNumber in mobileNumbers)
                        {
                            // Retries take the credentials and flags of the tenant configuration
                            // used for the first attempt.
                            result = SendSMS(user, password, mobileNumber, message.MessageBody, mtype, dr, tenantId);
                            if (result.Equals("Delivery Report Received Successfully.")) delivered.Add(mobileNumber);
                        }
                        // The round ends the retries once every number of every recipient is delivered.
                        if (message.Recipients.All(recipient => recipient.MobileNumber.All(delivered.Contains)))
                        {
                            isSuccess = true;
                            DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                            break;
                        }
                    }
                }
                // When the rounds finish without delivering to every number, the handler throws
                // again, so the caller receives the exception after the retries.
                if (!isSuccess) throw new SMSGatewayUnreachableException(tenantId);
            }
            catch (SMSDeliveryFailureException)
            {
                // This mirrors the unreachable handler for delivery failures, but it does not
                // write the initiation log first.
                string result = string.Empty;
                for (int i = 0; !isSuccess && i < Convert.ToInt16(ConfigurationManager.AppSettings["MaximumRetryAttempts"]); i++)
                {
                    Thread.Sleep(Convert.ToInt16(ConfigurationManager.AppSettings["RetryTime"]));
                    foreach (Recipient rec in message.Recipients)
                    {
                        mobileNumbers = rec.MobileNumber.Except(delivered).ToArray();
                        foreach (string mobileNumber in mobileNumbers)
                        {
                            result = SendSMS(user, password, mobileNumber, message.MessageBody, mtype, dr, tenantId);
                            if (result.Equals("Delivery Report Received Successfully.")) delivered.Add(mobileNumber);
                        }
                        if (message.Recipients.All(recipient => recipient.MobileNumber.All(delivered.Contains)))
                        {
                            isSuccess = true;
                            DeliveryManagerEventSource.Log.SendSMSNotificationCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(message), tenantId.ToString());
                            break;
                        }
                    }
                }
                if (!isSuccess) throw new SMSDeliveryFailureException(tenantId);
            }
            // This line is reached only when no exception was thrown: the value is true for the
            // success reply, also after a retry, and false for any unrecognised reply.
            return isSuccess;
        }

        /// <summary>
        /// Performs one synchronous form POST per number and returns the raw response body, which
        /// the caller compares against known reply strings.
        /// </summary>
        private string SendSMS(string user, string password, string mobileNumber, string msg, string mtype, string dR, long tenantId)
        {
            // Each field is percent-encoded so that characters such as "&" or "=" in the message
            // cannot split fields; for example, the user "a b" is sent as "User=a%20b".
            string postData = "User=" + EncodeValue(user) + "&passwd=" + EncodeValue(password) + "&mobilenumber=" + EncodeValue(mobileNumber) + "&message=" + EncodeValue(msg) + "&MType=" + EncodeValue(mtype) + "&DR=" + EncodeValue(dR);
            HttpWebRequest webRequest = null;
            HttpWebResponse webResponse = null;
            StreamWriter requestWriter = null;
            StreamReader responseReader = null;
            try
            {
                string url = configManager.GetConfigurationItem("SMSCountryURL", tenantId, "SMSCountrySMS").ToString();
                string responseText = null;
                webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Method = "POST";
                if (proxy != null)
                {
                    webRequest.Proxy = proxy;
                }
                webRequest.ContentType = "application/x-www-form-urlencoded";
                // The body has to be written and the stream closed before GetResponse is called,
                // or the request is not complete.
                requestWriter = new StreamWriter(webRequest.GetRequestStream());
                requestWriter.Write(postData);
                requestWriter.Flush();
                requestWriter.Close();

                // A gateway that is down or answers with a non-success HTTP status makes
                // GetResponse throw WebException, which is raised as the gateway being unreachable.
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                responseReader = new System.IO.StreamReader(webResponse.GetResponseStream());
                // The whole body is read as the gateway's reply text.
                responseText = responseReader.ReadToEnd();
                responseReader.Close();

                return responseText;
            }
            catch (WebException)
            {
                throw new SMSGatewayUnreachableException(tenantId);
            }
            finally
            {
                if (webResponse != null) webResponse.Close();
            }
        }

        /// <summary>
        /// A null value becomes an empty field; any other value is escaped with
        /// Uri.EscapeDataString.
        /// </summary>
        private static string EncodeValue(string value)
        {
            return value == null ? string.Empty : Uri.EscapeDataString(value);
        }
    }
}
