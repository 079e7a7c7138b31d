/*
 * An exception with no state beyond a tenant. Its Message is looked up on each read under category
 * Exception and key InvalidTemplateBodyException, in the reading thread's UI language.
 */
using System;
using System.Runtime.Serialization;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Represents InvalidTemplateBodyException type of Exception
    /// </summary>
    [Serializable]
    public class InvalidTemplateBodyException : Exception, ISerializable
    {
        /// <summary>
        /// These fields are written here only and are read solely by Message.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// Builds a provider for this tenant and keeps the tenant for each lookup; the base
        /// Exception receives no message or inner exception.
        /// </summary>
        public InvalidTemplateBodyException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidTemplateBodyException(SerializationInfo info, StreamingContext context)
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

                // Resolved at read time and never stored. Reading Message twice, once under en-GB
                // and once under fr-CA, can return two different strings.
                return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name,
                    Constants.EXCEPTION, Constants.INVALIDTEMPLATEBODYEXCEPTION).ToString();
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
