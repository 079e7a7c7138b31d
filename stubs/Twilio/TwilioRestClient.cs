/*
 * Stand-in for the Twilio REST client: only the members TwilioSMS calls. SendSmsMessage posts the
 * form From, To, Body with the account SID and auth token as basic credentials to
 * {TwilioApiUrl}/Accounts/{sid}/Messages, where the app setting TwilioApiUrl names the gateway
 * (stubs/SmsGateway on this machine). A refused request or an error reply comes back as RestException.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;

namespace Twilio
{
    public class RestException
    {
    }

    public class SMSMessage
    {
        public RestException RestException { get; set; }
    }

    public class TwilioRestClient
    {
        private readonly string accountSid;
        private readonly string authToken;

        public TwilioRestClient(string accountSid, string authToken)
        {
            this.accountSid = accountSid;
            this.authToken = authToken;
        }

        public SMSMessage SendSmsMessage(string from, string to, string body)
        {
            using (var client = new WebClient())
            {
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(accountSid + ":" + authToken));
                client.Headers[HttpRequestHeader.Authorization] = "Basic " + credentials;
                var form = new NameValueCollection { { "From", from }, { "To", to }, { "Body", body } };
                string url = ConfigurationManager.AppSettings["TwilioApiUrl"].TrimEnd('/') + "/Accounts/" + Uri.EscapeDataString(accountSid) + "/Messages";
                try
                {
                    client.UploadValues(url, form);
                    return new SMSMessage();
                }
                catch (WebException)
                {
                    return new SMSMessage { RestException = new RestException() };
                }
            }
        }
    }
}
