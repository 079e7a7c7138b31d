/*
 * Defines thirteen exceptions for template, image and attachment steps that fail: adding,
 * updating, deleting or retrieving, plus fetching attachment content. All are built the same way.
 * Each stores the tenant number and a resource provider created for that tenant when the exception
 * is built. Reading Message asks that provider for an entry in the "Exception" category whose key
 * is spelled the same as the class name, in the current thread's UI culture. The base constructor
 * is given no text, so that lookup is the only source of the message.
 */
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using System;
using System.Runtime.Serialization;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// Signals a failed attachment add. It is serializable with its tenant.
    /// </summary>
    [Serializable]
    public class UnableToAddTemplateAttachmentsException : Exception, ISerializable
    {
        /// <summary>
        /// Created once per exception in the constructor and reused by every Message read. The
        /// tenant given to the constructor is also passed again to each lookup.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        /// <summary>
        /// The tenant is the only input, so the object holds no inner exception and no free text of
        /// its own.
        /// </summary>
        public UnableToAddTemplateAttachmentsException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToAddTemplateAttachmentsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        /// <summary>
        /// Nothing is cached, so reading Message twice queries the provider twice. A thread whose
        /// UI culture is fr-FR asks for the "fr-FR" entry. The lookup result is turned into text
        /// with ToString, so GetResource must return a non-null object for Message to give text.
        /// </summary>
        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOADDTEMPLATEATTACHMENTSEXCEPTION).ToString();
            }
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

    /// <summary>
    /// Signals that adding the template itself failed, as opposed to its images or attachments. Its
    /// key "UnableToAddTemplateException" is the constant UNABLETOADDTEMPLATEEXCEPTION, so renaming the class does not
    /// change it.
    /// </summary>
    [Serializable]
    public class UnableToAddTemplateException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

       public UnableToAddTemplateException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

       /// <summary>
       /// Restores a serialized exception with its tenant, and the provider for that tenant.
       /// </summary>
       protected UnableToAddTemplateException(SerializationInfo info, StreamingContext context)
           : base(info, context)
       {
           this.tenant = info.GetInt64("Tenant");
           resourceProvider = new SqlResourceProvider(this.tenant);
       }

       public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOADDTEMPLATEEXCEPTION).ToString();
            }
        }

       public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals a failed image add. Like the other classes here, it differs only in its name and key
    /// string. A new variant is a copy with a new class name and a matching resource entry.
    /// </summary>
    [Serializable]
    public class UnableToAddTemplateImagesException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToAddTemplateImagesException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToAddTemplateImagesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOADDTEMPLATEIMAGESEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals a failed attachment delete. The lookup category is the fixed string "Exception",
    /// which every class here shares, and the key is "UnableToDeleteTemplateAttachmentsException".
    /// </summary>
    [Serializable]
    public class UnableToDeleteTemplateAttachmentsException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToDeleteTemplateAttachmentsException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToDeleteTemplateAttachmentsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETODELETETEMPLATEATTACHMENTSEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals that deleting the template itself failed. The tenant field keeps the number given at
    /// construction and is reused unchanged for every message lookup.
    /// </summary>
    [Serializable]
    public class UnableToDeleteTemplateException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToDeleteTemplateException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToDeleteTemplateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETODELETETEMPLATEEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals a failed image delete. The culture is read inside Message, so logging it on a thread
    /// whose UI culture differs from the request's gives a different language.
    /// </summary>
    [Serializable]
    public class UnableToDeleteTemplateImagesException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToDeleteTemplateImagesException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToDeleteTemplateImagesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETODELETETEMPLATEIMAGESEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals that attachment content could not be fetched. It is the only class here whose key
    /// names content rather than a template add, update, delete or retrieve.
    /// </summary>
    [Serializable]
    public class UnableToFetchAttachmentContentException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToFetchAttachmentContentException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToFetchAttachmentContentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOFETCHATTACHMENTCONTENTEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals that a template's attachments could not be retrieved. The message comes from the key
    /// "UnableToRetrieveTemplateAttachmentsException".
    /// </summary>
    [Serializable]
    public class UnableToRetrieveTemplateAttachmentsException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToRetrieveTemplateAttachmentsException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToRetrieveTemplateAttachmentsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETORETRIEVETEMPLATEATTACHMENTSEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals that the template itself could not be retrieved. The provider is built in the
    /// constructor even if Message is never read, so each throw also creates a provider.
    /// </summary>
    [Serializable]
    public class UnableToRetrieveTemplateException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToRetrieveTemplateException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToRetrieveTemplateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETORETRIEVETEMPLATEEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals that a template's images could not be retrieved. The message comes from the key
    /// "UnableToRetrieveTemplateImagesException".
    /// </summary>
    [Serializable]
    public class UnableToRetrieveTemplateImagesException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToRetrieveTemplateImagesException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToRetrieveTemplateImagesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETORETRIEVETEMPLATEIMAGESEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals a failed attachment update, keyed "UnableToUpdateTemplateAttachmentsException".
    /// Catch this type to tell it apart from the add, delete and retrieve attachment failures.
    /// </summary>
    [Serializable]
    public class UnableToUpdateTemplateAttachmentsException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToUpdateTemplateAttachmentsException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToUpdateTemplateAttachmentsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOUPDATETEMPLATEATTACHMENTSEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals that updating the template itself failed. Its Message is read from the entry
    /// "UnableToUpdateTemplateException" in the "Exception" category.
    /// </summary>
    [Serializable]
    public class UnableToUpdateTemplateException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToUpdateTemplateException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToUpdateTemplateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOUPDATETEMPLATEEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }

    /// <summary>
    /// Signals a failed image update. With its key "UnableToUpdateTemplateImagesException", the set
    /// covers add, update, delete and retrieve for templates, images and attachments.
    /// </summary>
    [Serializable]
    public class UnableToUpdateTemplateImagesException : Exception, ISerializable
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public UnableToUpdateTemplateImagesException(long tenant)
            : base()
        {
            this.resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        /// <summary>
        /// Restores a serialized exception with its tenant, and the provider for that tenant.
        /// </summary>
        protected UnableToUpdateTemplateImagesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.tenant = info.GetInt64("Tenant");
            resourceProvider = new SqlResourceProvider(this.tenant);
        }

        public override string Message
        {
            get
            {
                return this.resourceProvider.GetResource(tenant, System.Threading.Thread.CurrentThread.CurrentUICulture.Name, Constants.EXCEPTION, Constants.UNABLETOUPDATETEMPLATEIMAGESEXCEPTION).ToString();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Tenant", tenant);
            base.GetObjectData(info, context);
        }
    }
}
