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

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, "Exception", "EmailDeliveryFailureException").ToString();
            }
        }

        /// <summary>
        /// Calls only the base implementation, so the tenant and provider fields are not written to
        /// serialized data.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
