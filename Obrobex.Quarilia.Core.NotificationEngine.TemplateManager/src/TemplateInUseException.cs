/*
 * An exception whose Message text is looked up each time it is read, under category Exception and
 * key TemplateInUseException. The lookup uses the tenant given at construction and the reading
 * thread's UI language.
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
    /// Represents TemplateInUseException type of Exception
    /// </summary>
    [Serializable]
    public class TemplateInUseException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are set only in the constructor and are used only by the Message lookup.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// The provider is created for this tenant, and the same tenant accompanies every lookup;
        /// the base Exception gets no text.
        /// </summary>
        public TemplateInUseException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected TemplateInUseException(SerializationInfo info, StreamingContext context)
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

                // Each access repeats the lookup with the accessing thread's culture. A logger
                // running under ko-KR therefore requests ko-KR text.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.TEMPLATEINUSEEXCEPTION).ToString();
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
