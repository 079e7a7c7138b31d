/*
 * String names for the SMS, e-mail and debug events and exceptions the delivery component reports,
 * grouped by channel. Each is a compile-time const, so its literal is copied into every assembly
 * that reads it, and a changed value reaches those callers only when they are rebuilt.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Constants
    {
        //SMS Event Names
        public const string SENDSMSNOTIFICATIONINITIATED = "SendSMSNotificationInitiated";
        public const string SENDSMSNOTIFICATIONCOMPLETED = "SendSMSNotificationCompleted";
        public const string SMSDELIVERYFAILUREEXCEPTION = "SMSDeliveryFailureException";
        public const string SMSGATEWAYUNREACHABLEEXCEPTION = "SMSGatewayUnreachableException";
        
        //Email Event Names
        public const string SENDEMAILNOTIFICATIONINITIATED = "SendEmailNotificationInitiated";
        public const string SENDEMAILNOTIFICATIONCOMPLETED = "SendEmailNotificationCompleted";
        public const string EMAILDELIVERYFAILUREEXCEPTION = "EmailDeliveryFailureException";
        public const string EMAILSERVERUNREACHABLEEXCEPTION = "EmailServerUnreachableException";
        public const string INVALIDUSEREMAILEXCEPTION = "InvalidUserEmailException";
        public const string INVALIDUSERCREDENTIALSEXCEPTION = "InvalidUserCredentialsException";

        //Debug Exception
        public const string EXCEPTION = "Exception";
    }
}
