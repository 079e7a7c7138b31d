/*
 * An exception that builds its Message on every read from the tenant's resource store. It uses
 * category Exception and key EmptyAttachmentException, in the reading thread's UI language.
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
    /// Represents EmptyAttachmentException type of Exception
    /// </summary>
    [Serializable]
    public class EmptyAttachmentException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are written once here and later read only by Message.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// Stores the tenant and creates a provider for it; no message text is passed to the base
        /// Exception.
        /// </summary>
        public EmptyAttachmentException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected EmptyAttachmentException(SerializationInfo info, StreamingContext context)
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

                // The lookup happens at read time, so two readers whose threads run under
                // different UI cultures, such as de-DE and en-US, can see different text. The
                // result is not stored.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.EMPTYATTACHMENTEXCEPTION).ToString();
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
