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
    /// SMS is 0, so HTMLEmail is 2 and Twitter 4.
    /// </summary>
    public enum DeliveryMode { SMS = 0, PlainTextEmail, HTMLEmail, Facebook, Twitter }

}
