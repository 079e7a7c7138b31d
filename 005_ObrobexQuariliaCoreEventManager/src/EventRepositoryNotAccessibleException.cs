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
        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.EVENTREPOSITORYNOTACCESSIBLEEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
           // Only the base exception data is serialized; the tenant id and provider are not added
           // here.
           base.GetObjectData(info, context);
        }
    }
}
