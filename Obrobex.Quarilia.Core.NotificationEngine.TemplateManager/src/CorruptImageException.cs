/*
 * An exception whose Message text is looked up on every read from the tenant's resource store. It
 * uses category Exception and key CorruptImageException, in the UI language of the thread that
 * reads it.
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
    /// Represents CorruptImageException type of Exception
    /// </summary>
    [Serializable]
    public class CorruptImageException : Exception, ISerializable
    {
        /// <summary>
        /// Both fields are set once in the constructor and are read only by Message.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// The tenant builds the provider and is passed again with each lookup; no base message or
        /// inner exception is set.
        /// </summary>
        public CorruptImageException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected CorruptImageException(SerializationInfo info, StreamingContext context)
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

                // The text is resolved when it is read, not when the exception is thrown. A
                // handler running under fr-FR gets fr-FR text even if the exception was thrown
                // under en-US, and nothing is cached.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.CORRUPTIMAGEEXCEPTION).ToString();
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
