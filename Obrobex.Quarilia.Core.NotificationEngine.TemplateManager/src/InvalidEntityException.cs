/*
 * An exception whose Message text is fetched, each time it is read, from the tenant's resource
 * store. It uses category Exception and key InvalidIdentityException, in the reading thread's UI
 * language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents InvalidEntityException type of Exception
    /// </summary>
    [Serializable]
    public class InvalidEntityException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are set in the constructor and used only for the Message lookup.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// Creates a provider bound to the tenant and stores the tenant for GetResource; the base
        /// Exception gets no text.
        /// </summary>
        public InvalidEntityException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidEntityException(SerializationInfo info, StreamingContext context)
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

                // The key passed here is InvalidIdentityException. The text is resolved per read
                // with the reader's UI culture, for example nl-NL, and it is not cached.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.INVALIDENTITYEXCEPTION).ToString(); 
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
