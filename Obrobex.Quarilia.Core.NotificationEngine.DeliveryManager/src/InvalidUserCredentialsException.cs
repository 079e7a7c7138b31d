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

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidUserCredentialsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.INVALIDUSERCREDENTIALSEXCEPTION).ToString();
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
