/*
 * An exception with no fields beyond a tenant and a provider. Its Message is fetched on each read
 * under category Exception and key TemplateNotFoundException, in the reading thread's UI language.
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
    /// Represents TemplateNotFoundException type of Exception
    /// </summary>
    [Serializable]
    public class TemplateNotFoundException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are written once in the constructor; only Message reads them.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// Stores the tenant and builds its provider; the base Exception is constructed with
        /// neither a message nor an inner exception.
        /// </summary>
        public TemplateNotFoundException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected TemplateNotFoundException(SerializationInfo info, StreamingContext context)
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

                // The lookup runs on every access and uses the UI culture of the accessing thread.
                // Reading the message under en-US and then under zh-CN can therefore yield two
                // different strings.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.TEMPLATENOTFOUNDEXCEPTION).ToString();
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
