/*
 * Carries one user's subscription to one event, with its delivery mode, e-mail and mobile lists
 * and active flag, and checks it before use. Validate tests the fields in a fixed order. On the
 * first failure it logs the principal name, a JSON copy of the passed subscription and the tenant,
 * then throws the matching tenant-localized exception. The lists start empty, so a new instance
 * fails the e-mail check until an address is added.
 */
using System.Collections.Generic;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Subscription
    {
        private DeliveryMode deliveryMode;
        public Subscription()
        {
            emailAddress = new List<string>();
            mobileNumber = new List<string>();
        }
        private long subscriptionID;
        public long SubscriptionID
        {
            get { return subscriptionID; }
            set { subscriptionID = value; }
        }
        private long eventID;
        public long EventID
        {
            get { return eventID; }
            set { eventID = value; }
        }
        private string eventName;
        public string EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }
        private long userID;
        public long UserID
        {
            get { return userID; }
            set { userID = value; }
        }
        private string userName;
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        private List<string> emailAddress;
        public List<string> EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }
        private List<string> mobileNumber;
        public List<string> MobileNumber
        {
            get { return mobileNumber; }
            set { mobileNumber = value; }
        }
        public DeliveryMode DeliveryMethod
        {
            get { return deliveryMode; }
            set { deliveryMode = value; }
        }
        /// <summary>
        /// New subscriptions start active; an inactive one needs IsActive set to false explicitly.
        /// </summary>
        private bool isActive = true;
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        /// <summary>
        /// Reads the fields of this instance; the subscription argument is only serialized into the
        /// log entry, so the log shows the argument while the checks read this object.
        /// </summary>
        public bool Validate(Subscription subscription, long tenantId)
        {
            Helper helper = new Helper();
            try
            {
                // Zero ids and null or empty names count as missing; for example, EventID 7 with
                // an empty EventName fails here before the delivery mode is looked at.
                if (EventID == 0 || string.IsNullOrEmpty(EventName) || UserID == 0 || string.IsNullOrEmpty(UserName))
                {
                    SubscriptionManagerEventSource.Log.InvalidSubscriptionExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                    throw new InvalidSubscriptionException(tenantId);
                }
                // Accepts the integer values 0 through 4 of the enum; a cast value such as
                // (DeliveryMode)5 or (DeliveryMode)-1 is rejected.
                if ((int)DeliveryMethod > 4 || (int)DeliveryMethod < 0)
                {
                    SubscriptionManagerEventSource.Log.InvalidDeliveryModeExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                    throw new InvalidDeliveryModeException(tenantId);
                }
                // Runs regardless of the delivery mode, so an empty e-mail list fails even for a
                // mode that does not send mail.
                if (!IsValidEmail(EmailAddress))
                {
                    SubscriptionManagerEventSource.Log.InvalidEmailAddressExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                    throw new InvalidEmailAddressException(tenantId);
                }
                if (!IsValidMobile(MobileNumber))
                {
                    SubscriptionManagerEventSource.Log.InvalidMobileNumberExceptionLog(System.Threading.Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(subscription), tenantId.ToString());
                    throw new InvalidMobileNumberException(tenantId);
                }
                return true;
            }
            catch (InvalidSubscriptionException) { throw; }
            catch (InvalidDeliveryModeException) { throw; }
            catch (InvalidEmailAddressException) { throw; }
            catch (InvalidMobileNumberException) { throw; }
        }

        private bool IsValidEmail(List<string> emailAddress)
        {
            // Returns true only when at least one address is given and every address parses
            bool isValid = false;
            try
            {
                foreach (string address in emailAddress)
                {
                    new System.Net.Mail.MailAddress(address);
                    isValid = true;
                }
                return isValid;
            }
            catch
            {
                // Also covers a null list, whose enumeration throws, and null or empty entries,
                // which the MailAddress constructor rejects.
                return false;
            }
        }

        private bool IsValidMobile(List<string> mobileNumber)
        {
            return true;
        }
    }
}
