/*
 * Reports an SMS that could not be delivered. It keeps the tenant id and a provider for that
 * tenant, and Message reads the "Exception" resource named SMSDeliveryFailureException in the
 * reading thread's UI culture each time it is accessed.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class SMSDeliveryFailureException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public SMSDeliveryFailureException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, "Exception", "SMSDeliveryFailureException").ToString();
            }
        }

        /// <summary>
        /// Base serialization only; tenant and provider are not stored.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
