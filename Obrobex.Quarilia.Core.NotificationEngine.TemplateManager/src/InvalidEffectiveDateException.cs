/*
 * An exception whose Message is resolved on every read from the tenant's resource store. It uses
 * category Exception and key InvalidEffectiveDateException, in the reading thread's UI language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents InvalidEffectiveDateException type of Exception
    /// </summary>
    [Serializable]
    public class InvalidEffectiveDateException : Exception, ISerializable
    {
        /// <summary>
        /// The constructor fills these fields once, and only Message reads them.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// One tenant value configures the provider and is repeated in each lookup; no base message
        /// or inner exception is set.
        /// </summary>
        public InvalidEffectiveDateException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidEffectiveDateException(SerializationInfo info, StreamingContext context)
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

                // The lookup is not cached, and it uses the culture of whichever thread reads
                // Message. A reader under it-IT therefore asks for it-IT even if the exception was
                // raised under en-US.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.INVALIDEFFECTIVEDATEEXCEPTION).ToString();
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
