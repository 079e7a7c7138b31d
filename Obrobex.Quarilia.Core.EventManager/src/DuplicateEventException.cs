/*
 * Exception for an event that already exists. Its Message is fetched from the tenant's resource
 * store each time it is read, using the reading thread's UI culture at that moment rather than at
 * throw time.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System;
using System.Runtime.Serialization;
using System.Threading;


namespace Obrobex.Quarilia.Core.EventManager
{
    [Serializable]   
    public class DuplicateEventException : Exception,ISerializable
    {
        private SqlResourceProvider resourceProvider;
        long tenant;

        public DuplicateEventException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected DuplicateEventException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }
        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.DUPLICATEEVENTEXCEPTION).ToString();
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
