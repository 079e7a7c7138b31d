/*
 * Stand-in for the Twilio REST client: only the members TwilioSMS calls. SendSmsMessage posts the
 * form From, To, Body with the account SID and auth token as basic credentials to
 * {TwilioApiUrl}/Accounts/{sid}/Messages, where the app setting TwilioApiUrl names the gateway
 * (stubs/SmsGateway on this machine). A refused request or an error reply comes back as RestException.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace Twilio
{
    public class RestException
    {
        public int Status { get; set; }
        public string Message { get; set; }
    }

    public class SMSMessage
    {
        public string Sid { get; set; }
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
                    return new SMSMessage { Sid = Encoding.UTF8.GetString(client.UploadValues(url, form)) };
                }
                catch (WebException ex)
                {
                    var response = ex.Response as HttpWebResponse;
                    if (response == null)
                        return new SMSMessage { RestException = new RestException { Message = ex.Message } };
                    using (var reader = new StreamReader(response.GetResponseStream()))
                        return new SMSMessage { RestException = new RestException { Status = (int)response.StatusCode, Message = reader.ReadToEnd() } };
                }
            }
        }
    }
}
