/*
 * Defines nine exceptions for the subscription manager, all of one shape. Each constructor stores
 * the tenant and creates a SqlResourceProvider for it. Message asks that provider for a text under
 * the category "Exception", keyed by the class name. The text is fetched again on every read of
 * Message, using the current thread's UI culture at that moment, not at throw time. No inner
 * exception or base message is set. Subscription.Validate throws four of these: invalid
 * subscription, delivery mode, e-mail address and mobile number.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System;
using System.Runtime.Serialization;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    [Serializable()]
    public class DuplicateSubscriptionException : Exception, ISerializable
    {
        /// <summary>
        /// Created in the constructor for this tenant, so it exists before the exception is thrown
        /// and is reused for each Message read.
        /// </summary>
        SqlResourceProvider resourceProvider;
        long tenant;
        public DuplicateSubscriptionException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected DuplicateSubscriptionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // The key and the category are read from Constants, as in every exception here.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.DUPLICATESUBSCRIPTIONEXCEPTION).ToString(); }
        }

        /// <summary>
        /// Writes the tenant beside the base data, so a restored copy makes its provider again.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    [Serializable()]
    public class InvalidDeliveryModeException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public InvalidDeliveryModeException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidDeliveryModeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // Thrown by Subscription.Validate for a delivery mode outside 0 to 4; the lookup
            // differs from the one above only in its key.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.INVALIDDELIVERYMODEEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    [Serializable()]
    public class InvalidEmailAddressException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public InvalidEmailAddressException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidEmailAddressException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // Thrown by Subscription.Validate when the e-mail list is empty or any address fails
            // to parse.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.INVALIDEMAILADDRESSEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    [Serializable()]
    public class InvalidMobileNumberException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public InvalidMobileNumberException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidMobileNumberException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.INVALIDMOBILENUMBEREXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    [Serializable()]
    public class InvalidSubscriptionException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public InvalidSubscriptionException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidSubscriptionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // Thrown by Subscription.Validate when an id is zero or a name is null or empty.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.INVALIDSUBSCRIPTIONEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
    [Serializable()]
    public class InvalidTenantException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public InvalidTenantException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected InvalidTenantException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // The tenant passed in is also the tenant whose resources are read, so the text for an
            // invalid tenant comes from that same tenant's resources.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.INVALIDTENANTEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
    [Serializable()]
    public class SubscriptionNotFoundException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public SubscriptionNotFoundException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected SubscriptionNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.SUBSCRIPTIONNOTFOUNDEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
    [Serializable()]
    public class SubscriptionRepositoryNotAccessibleException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public SubscriptionRepositoryNotAccessibleException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected SubscriptionRepositoryNotAccessibleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // The key matches Constants.SUBSCRIPTIONREPOSITORYNOTACCESSIBLEEXCEPTION; keep both in
            // step when renaming.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.SUBSCRIPTIONREPOSITORYNOTACCESSIBLEEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
    [Serializable()]
    public class UserNotFoundException : Exception, ISerializable
    {
        SqlResourceProvider resourceProvider;
        long tenant;
        public UserNotFoundException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UserNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            // Same pattern as the classes above; the key matches Constants.USERNOTFOUNDEXCEPTION.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.USERNOTFOUNDEXCEPTION).ToString(); }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
}
