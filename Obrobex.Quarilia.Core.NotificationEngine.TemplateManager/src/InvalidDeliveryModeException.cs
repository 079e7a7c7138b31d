/*
 * An exception whose Message is fetched on demand from the tenant's resource store. It uses
 * category Exception and key InvalidDeliveryModeException, in the current thread's UI language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents InvalidDeliveryModeException type of Exception
    /// </summary>
    [Serializable]
    public class InvalidDeliveryModeException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are set only by the constructor; Message is their only reader.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;
        
        /// <summary>
        /// Creates the provider for the given tenant and keeps the tenant for later lookups; the
        /// base Exception gets no message.
        /// </summary>
        public InvalidDeliveryModeException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidDeliveryModeException(SerializationInfo info, StreamingContext context)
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

                // The text depends on the reading thread's UI culture at the moment of the read. A
                // thread under es-ES asks for es-ES, and every read repeats the lookup.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                   Constants.EXCEPTION, Constants.INVALIDDELIVERYMODEEXCEPTION).ToString();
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
