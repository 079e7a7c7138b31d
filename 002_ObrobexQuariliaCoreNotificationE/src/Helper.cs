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
    /// SMS is 0, so HTMLEmail is 2 and Twitter 4; the first five match MessageType. The modes that the
    /// template and subscription managers and the notification engine name follow from 5 on.
    /// </summary>
    public enum DeliveryMode { SMS = 0, PlainTextEmail, HTMLEmail, Facebook, Twitter,
        Email, AlertMessage, AlertEmail, DynamicEmail, DisplayOnPortal, SendMail, SendMailAndDisplayOnPortal }

}
