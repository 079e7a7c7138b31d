/*
 * An exception whose Message is produced on demand from the tenant's resource store. It uses
 * category Exception and key TemplateRepositoryNotAccessibleException, in the current thread's UI
 * language.
 */
using System;
using System.Data.Linq;
using System.Transactions;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents TemplateRepositoryNotAccessibleException type of Exception
    /// </summary>
    [Serializable]
    public class TemplateRepositoryNotAccessibleException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are set once by the constructor and read only by Message.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// The tenant both creates the provider and is passed with each lookup; no message text
        /// reaches the base Exception.
        /// </summary>
        public TemplateRepositoryNotAccessibleException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected TemplateRepositoryNotAccessibleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        /// <summary>
        /// Represents message of this Exception
        /// </summary>
        public override string Message
        {
            get
            {

                // Each read performs a new lookup and is not cached. The culture name comes from
                // the reading thread, so a reader under ru-RU requests ru-RU even if the exception
                // was thrown elsewhere.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.TEMPLATEREPOSITORYNOTACCESSIBLEEXCEPTION).ToString();
            }
        }

        /// <summary>
        /// Custom GetObjectData Method for serializing specific data.
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Serialization Context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }

    }
}
