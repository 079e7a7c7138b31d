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
        public override string Message
        {
            get
            {
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.DUPLICATEEVENTEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
           // Only the base data is written, so the tenant and provider fields are not part of the
           // serialized form.
           base.GetObjectData(info, context);
        }

    }
}
