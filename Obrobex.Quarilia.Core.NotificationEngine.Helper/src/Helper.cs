/*
 * Serializes any object to JSON with JavaScriptSerializer, returning an empty string for null, and
 * defines the notification delivery channels.
 */
using System.Web.Script.Serialization;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Helper
    {
        public string GetListToJsonString(object entityToSerialize)
        {
            if(entityToSerialize == null)
            {
                return string.Empty;
            }
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Lifts the default length cap, which would throw on large output.
            serializer.MaxJsonLength = int.MaxValue;
            return serializer.Serialize(entityToSerialize);
        }
    }

    /// <summary>
    /// SMS is 0, so HTMLEmail is 2 and Twitter 4; the numbers match MessageType's. The other parts
    /// name the same modes otherwise: a subscription accepts 0 to 4 only, keeps mobile numbers for
    /// DisplayOnPortal and 0 and e-mail addresses for SendMail and SendMailAndDisplayOnPortal, which
    /// the notification engine calls Email and DynamicEmail; images go only with AlertMessage
    /// templates and only into HTML e-mail. AlertEmail alone is a mode of its own.
    /// </summary>
    public enum DeliveryMode { SMS = 0, PlainTextEmail, HTMLEmail, Facebook, Twitter,
        DisplayOnPortal = SMS, Email = PlainTextEmail, SendMail = PlainTextEmail,
        DynamicEmail = HTMLEmail, SendMailAndDisplayOnPortal = HTMLEmail, AlertMessage = HTMLEmail, AlertEmail = 5 }

}
