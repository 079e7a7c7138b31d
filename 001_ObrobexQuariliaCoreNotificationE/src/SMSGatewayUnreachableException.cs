/*
 * Signals an unreachable SMS gateway. A tenant-specific SqlResourceProvider is created in the
 * constructor, and Message fetches the "Exception" / "SMSGatewayUnreachableException" text in the
 * current UI culture on every read.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
  
    [Serializable]
    public class SMSGatewayUnreachableException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public SMSGatewayUnreachableException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, "Exception", "SMSGatewayUnreachableException").ToString();
            }
        }

        /// <summary>
        /// Calls base only, so tenant and provider are absent from serialized data.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
