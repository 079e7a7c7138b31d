/*
 * Contract both gateway providers implement: send one message per tenant.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public interface ISMSNotificationProvider
    {
        bool SendSMS(Message.Message message,long tenantId);        
    }
}
