/*
 * An exception whose Message comes from the tenant's resource store on each read. It uses category
 * Exception and key InvalidEventException, in the current thread's UI language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents InvalidEventException type of Exception
    /// </summary>
    [Serializable]
    public class InvalidEventException : Exception, ISerializable
    {
        /// <summary>
        /// The constructor assigns these fields once, and Message is the only member that reads
        /// them.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// The tenant both creates the provider and is resent with every lookup; no base message is
        /// supplied.
        /// </summary>
        public InvalidEventException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidEventException(SerializationInfo info, StreamingContext context)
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

                // Each read performs a fresh lookup with the reading thread's culture name. A
                // thread under pt-BR therefore gets pt-BR text whichever thread threw the
                // exception.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.INVALIDEVENTEXCEPTION).ToString();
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
