/*
 * Signals that no app or web config file was found before a settings lookup. Message ignores any
 * base text and returns a string from the resource manager, and serialization adds nothing to the
 * base Exception.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// This exception would be thrown when the configuration store (xml file
    /// in this case) is not found
    /// </summary>
    [Serializable]
    public class UnavailableConfigurationValueStoreException : Exception, ISerializable
    {
        private String message = string.Empty;
        public UnavailableConfigurationValueStoreException()
            : base()
        {
        }
        public override string Message
        {
            get
            {
                // The resource is looked up on every read and the field is overwritten each time,
                // so it only ever holds the last text read.
                message = Utility.GetResourceManager().GetString("UnavailableConfigurationString");
                return message;
            }
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
