/*
 * Serializes any object to JSON with JavaScriptSerializer for log payloads. Null gives an empty
 * string, and MaxJsonLength is raised to Int32.MaxValue so long messages do not hit the default
 * size limit.
 */
using System;
using System.Web.Script.Serialization;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Helper
    {
        public string GetListToJsonString(Object entityToSerialize)
        {
            if (entityToSerialize == null)
            {
                return string.Empty;
            }

            var jsSerializer = new JavaScriptSerializer();
            jsSerializer.MaxJsonLength = Int32.MaxValue;
            return jsSerializer.Serialize(entityToSerialize);
        }
    }
}
