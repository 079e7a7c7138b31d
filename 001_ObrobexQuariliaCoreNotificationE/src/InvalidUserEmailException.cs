/*
 * Raised when a recipient address fails the format check. It stores the tenant and a per-tenant
 * SqlResourceProvider, and Message is looked up on every read under "Exception" /
 * "InvalidUserEmailException" in the current UI culture.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class InvalidUserEmailException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public InvalidUserEmailException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name,"Exception", "InvalidUserEmailException").ToString();
            }
        }

        /// <summary>
        /// Defers to base, so the tenant id and provider do not travel with a serialized copy.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
