/*
 * An exception carrying no data of its own beyond a tenant. Reading Message fetches text for key
 * DuplicateTemplateException under category Exception in the current UI language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents DuplicateTemplateException type of Exception
    /// </summary>
    [Serializable]
    public class DuplicateTemplateException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are set only in the constructor and are used only when Message is read.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// The same tenant chooses the provider and is given to each GetResource call; the base
        /// Exception receives no text.
        /// </summary>
        public DuplicateTemplateException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected DuplicateTemplateException(SerializationInfo info, StreamingContext context)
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

                // Each read queries the provider again. The culture name, such as en-US, comes
                // from the reading thread and not from the throwing thread.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.DUPLICATETEMPLATEEXCEPTION).ToString();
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
