/*
 * Plain data holders describe an outgoing notification: a Message carries its channel, subject,
 * body, an optional prepared MailMessage and a list of Recipient objects, each holding a user name
 * plus lists of e-mail addresses and mobile numbers. No validation or sending happens here; any
 * consumer must read MsgType to decide which recipient list and fields apply.
 */
using System.Collections.Generic;
using System.Net.Mail;

namespace Obrobex.Quarilia.Core.NotificationEngine.Message
{
    public class Message
    {
        private MessageType msgType;
        private List<Recipient> recipients;
        private string subject;
        private string messageBody;
        private MailMessage email;

        /// <summary>
        /// New messages default to the SMS channel and an empty recipient list, so callers can Add
        /// recipients without creating the list first.
        /// </summary>
        public Message()
        {
            msgType = MessageType.SMS;
            recipients = new List<Recipient>();
        }

        public List<Recipient> Recipients
        {
            get { return recipients; }
            // Assigning replaces the whole list reference, null included.
            set { recipients = value; }
        }

        public string Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public string MessageBody
        {
            get { return messageBody; }
            set { messageBody = value; }
        }

        public MessageType MsgType
        {
            get { return msgType; }
            set { msgType = value; }
        }

        /// <summary>
        /// Stays null unless assigned; nothing here keeps it in step with Subject or MessageBody.
        /// Left out of the JSON log payloads, as a MailMessage's getters throw when serialized.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public MailMessage Email
        {
            get { return email; }
            set { email = value; }
        }

    }

    public class Recipient
    {
        private string userName;
        private List<string> emailAddress;
        private List<string> mobileNumber;

        /// <summary>
        /// Both lists start empty, and one recipient may hold several addresses or numbers.
        /// </summary>
        public Recipient()
        {
            emailAddress = new List<string>();
            mobileNumber = new List<string>();
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public List<string> EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }

        public List<string> MobileNumber
        {
            get { return mobileNumber; }
            set { mobileNumber = value; }
        }
    }

    public enum MessageType
    {
        /// <summary>
        /// As the first member this is 0, the same as default(MessageType).
        /// </summary>
        SMS,
        PlainTextEmail,
        HTMLEmail,
        Facebook,
        Twitter
    }
}
