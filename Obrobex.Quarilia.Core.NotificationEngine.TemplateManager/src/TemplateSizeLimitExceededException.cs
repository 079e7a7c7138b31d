/*
 * Reports that a template exceeded its allowed size. It keeps only a tenant number. Each time
 * Message is read, it looks up the text for that tenant and for the current thread's UI culture,
 * so the language follows the thread that reads it, not the one that threw.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System;
using System.Runtime.Serialization;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    [Serializable]
    public class TemplateSizeLimitExceededException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public TemplateSizeLimitExceededException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected TemplateSizeLimitExceededException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.TEMPLATESIZELIMITEXCEEDEDEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
}
