/*
 * Exception for an event that cannot be found. Its text comes from the tenant's resource store
 * under the not-found key each time Message is read, so the language follows the reader's current
 * UI culture.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System;
using System.Runtime.Serialization;
using System.Threading;


namespace Obrobex.Quarilia.Core.EventManager
{
    [Serializable]   
    public class EventNotFoundException : Exception,ISerializable
    {
        private SqlResourceProvider resourceProvider;
        long tenant;

        public EventNotFoundException(long tenant)
        {
            // A new provider is built for each exception instance, bound to the tenant given here.
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected EventNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }
        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.EVENTNOTFOUNDEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
           info.AddValue("Tenant", tenant);
           base.GetObjectData(info, context);
        }
    }
}
