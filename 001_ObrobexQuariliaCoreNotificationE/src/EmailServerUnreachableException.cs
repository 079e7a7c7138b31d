/*
 * Signals that the SMTP host did not answer the reachability test. The tenant id selects the
 * resource provider, and Message is resolved on each read from the "Exception" group under this
 * type's name in the current thread's UI culture.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class EmailServerUnreachableException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public EmailServerUnreachableException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, "Exception", "EmailServerUnreachableException").ToString();
            }
        }

        /// <summary>
        /// Only base state is serialized; the tenant and provider fields are not included.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
