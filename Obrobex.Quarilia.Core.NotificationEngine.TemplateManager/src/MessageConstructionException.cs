/*
 * An exception whose Message is fetched on each read from the tenant's resource store. It uses
 * category Exception and key MessageConstructionException, in the reading thread's UI language.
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
    /// Represents MessageConstructionException type of Exception
    /// </summary>
    [Serializable]
    public class MessageConstructionException : Exception, ISerializable
    {
        /// <summary>
        /// The constructor sets these fields once, and they are read only when Message is accessed.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// One tenant value creates the provider and is sent again with each lookup; no base
        /// message or inner exception is stored.
        /// </summary>
        public MessageConstructionException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected MessageConstructionException(SerializationInfo info, StreamingContext context)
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

                // Nothing is cached, so each read calls the provider again. The culture name comes
                // from the thread doing the read, for example pl-PL, not from the thread that
                // threw.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.MESSAGECONSTRUCTIONEXCEPTION).ToString();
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
