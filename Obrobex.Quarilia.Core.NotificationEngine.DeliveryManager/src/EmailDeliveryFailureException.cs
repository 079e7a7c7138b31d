/*
 * Exception for a failed e-mail delivery that keeps the tenant id and a SqlResourceProvider built
 * for that tenant. Each read of Message looks up the "Exception" resource named after this type in
 * the current thread's UI culture, so the text follows the thread that reads it.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class EmailDeliveryFailureException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public EmailDeliveryFailureException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected EmailDeliveryFailureException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.EMAILDELIVERYFAILUREEXCEPTION).ToString();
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
