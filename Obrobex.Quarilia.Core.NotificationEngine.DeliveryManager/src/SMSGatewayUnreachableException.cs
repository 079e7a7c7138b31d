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

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected SMSGatewayUnreachableException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.SMSGATEWAYUNREACHABLEEXCEPTION).ToString();
            }
        }

        /// <summary>
        /// Writes the tenant beside the base data, so a restored copy makes its provider again.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
}
