/*
 * An exception carrying only a tenant. Its Message is resolved per read from the tenant's resource
 * store, under category Exception and key InvalidTemplateNameException, in the reading thread's UI
 * language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents InvalidTemplateNameException type of Exception
    /// </summary>
    [Serializable]
    public class InvalidTemplateNameException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are assigned once here and later used only by Message.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// Creates the tenant's provider and keeps the tenant for GetResource calls; the base
        /// Exception is built without a message.
        /// </summary>
        public InvalidTemplateNameException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidTemplateNameException(SerializationInfo info, StreamingContext context)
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

                // The text follows the reading thread's UI culture at the time of access, for
                // example sv-SE, and every access triggers a new lookup.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.INVALIDTEMPLATENAMEEXCEPTION).ToString();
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
