/*
 * Exception for an event store that cannot be reached. Its localized text is looked up through a
 * tenant-bound resource provider when Message is read, not when the exception is constructed.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System;
using System.Runtime.Serialization;
using System.Threading;


namespace Obrobex.Quarilia.Core.EventManager
{
    [Serializable]   
    public class EventRepositoryNotAccessibleException : Exception,ISerializable
    {
        private SqlResourceProvider resourceProvider;
        long tenant;

        public EventRepositoryNotAccessibleException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected EventRepositoryNotAccessibleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }
        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.EVENTREPOSITORYNOTACCESSIBLEEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
           // Writes the tenant beside the base data, so a restored copy makes its provider again.
           info.AddValue("Tenant", tenant);
           base.GetObjectData(info, context);
        }
    }
}
