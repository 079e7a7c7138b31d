/*
 * Reports credentials the mail server refused. It holds the tenant id and a resource provider for
 * that tenant, and on each read Message fetches the "Exception" entry named
 * InvalidUserCredentialsException in the reading thread's UI culture.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;

    [Serializable]
    public class InvalidUserCredentialsException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public InvalidUserCredentialsException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, "Exception", "InvalidUserCredentialsException").ToString();
            }
        }

        /// <summary>
        /// Only the base data is serialized; tenant and provider are left out.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
    }
}
