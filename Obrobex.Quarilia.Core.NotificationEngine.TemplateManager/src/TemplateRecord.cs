/*
 * Maps one row of NotificationEngine.Templates to an object that LINQ to SQL can track and save.
 * It also holds two child collections of attachment rows and image rows, which point back at it
 * through their TemplateId column. Each column setter raises PropertyChanging before it writes and
 * PropertyChanged after, and does so only when the value differs, so a DataContext can copy the
 * original row and detect edits. The two EntitySet fields are wired to attach and detach
 * callbacks, which keep each child's back-reference in step with the collection the child sits in.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;


namespace Obrobex.Quarilia.Core.NotificationEngine
{
    [Table(Name = "NotificationEngine.Templates")]
    public class TemplateRecord : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Private Vars.
        /// <summary>
        /// One shared args object with an empty property name serves every PropertyChanging
        /// notification. The event only says that some column is about to change, so no
        /// per-property instance is needed.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private long _Id;

        private string _TemplateName;

        private string _TemplateDescription;

        private DateTime _EffectiveDate;

        private long _EntityID;

        private string _EntityName;

        private long _EventID;

        private string _EventName;

        private int _DeliveryMode;

        private string _TemplateSubject;

        private string _TemplateBody;

        private bool _IsActive;

        private bool _IsDeleted;

        private string _AttributeList;

        private long _TenantId;


        /// <summary>
        /// Holds the attachment rows whose TemplateId equals this Id. It is created once in the
        /// constructor, and the property setter assigns into it rather than replacing it.
        /// </summary>
        private EntitySet<AttachmentRecord> _Attachments;


        /// <summary>
        /// Holds the image rows; it is handled the same way as the attachments set.
        /// </summary>
        private EntitySet<ImageRecord> _Images;
        #endregion

        /// <summary>
        /// Both sets get their attach and detach callbacks here, so an Add or Remove on either set
        /// also updates that child's TemplateRecord reference.
        /// </summary>
        public TemplateRecord()
        {
            this._Attachments = new EntitySet<AttachmentRecord>(new Action<AttachmentRecord>(this.attach_Attachments), new Action<AttachmentRecord>(this.detach_Attachments));
            this._Images = new EntitySet<ImageRecord>(new Action<ImageRecord>(this.attach_Images), new Action<ImageRecord>(this.detach_Images));
        }

        #region Table columns/Properties

        /// <summary>
        /// This is a database-generated identity key. It stays 0 on a new object until the row is
        /// inserted, and AutoSync.OnInsert then reads the generated value back into this property.
        /// </summary>
        [Column(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "BigInt NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // All setters here follow this pattern. An unchanged value raises no events, and
                // PropertyChanging fires before the field is written, so a change tracker can
                // still copy the old value. Swapping those two steps would record the new value as
                // the original.
                if ((this._Id != value))
                {
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// The column is NOT NULL in the table, so a null name fails when the row is saved.
        /// </summary>
        [Column(Storage = "_TemplateName", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string TemplateName
        {
            get
            {
                return this._TemplateName;
            }
            set
            {
                if ((this._TemplateName != value))
                {
                    this.SendPropertyChanging();
                    this._TemplateName = value;
                    this.SendPropertyChanged("TemplateName");
                }
            }
        }

        /// <summary>
        /// The column is optional; apart from AttributeList, it is the only string column in this
        /// class that may be null.
        /// </summary>
        [Column(Storage = "_TemplateDescription", DbType = "NVarChar(MAX)")]
        public string TemplateDescription
        {
            get
            {
                return this._TemplateDescription;
            }
            set
            {
                if ((this._TemplateDescription != value))
                {
                    this.SendPropertyChanging();
                    this._TemplateDescription = value;
                    this.SendPropertyChanged("TemplateDescription");
                }
            }
        }

        /// <summary>
        /// The column is a required DateTime. An unset value is DateTime.MinValue, which lies below
        /// the range that SQL Server's DateTime type can hold, so it must be assigned before the
        /// row is saved.
        /// </summary>
        [Column(Storage = "_EffectiveDate", DbType = "DateTime NOT NULL")]
        public DateTime EffectiveDate
        {
            get
            {
                return this._EffectiveDate;
            }
            set
            {
                if ((this._EffectiveDate != value))
                {
                    this.SendPropertyChanging();
                    this._EffectiveDate = value;
                    this.SendPropertyChanged("EffectiveDate");
                }
            }
        }

        /// <summary>
        /// EntityID and EntityName are separate columns. Nothing in this class checks that the name
        /// belongs to the ID, so callers must set both together.
        /// </summary>
        [Column(Storage = "_EntityID", DbType = "BigInt NOT NULL")]
        public long EntityID
        {
            get
            {
                return this._EntityID;
            }
            set
            {
                if ((this._EntityID != value))
                {
                    this.SendPropertyChanging();
                    this._EntityID = value;
                    this.SendPropertyChanged("EntityID");
                }
            }
        }

        [Column(Storage = "_EntityName", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string EntityName
        {
            get
            {
                return this._EntityName;
            }
            set
            {
                if ((this._EntityName != value))
                {
                    this.SendPropertyChanging();
                    this._EntityName = value;
                    this.SendPropertyChanged("EntityName");
                }
            }
        }

        /// <summary>
        /// EventID and EventName are paired in the same way as the entity columns, with no
        /// consistency check here.
        /// </summary>
        [Column(Storage = "_EventID", DbType = "BigInt NOT NULL")]
        public long EventID
        {
            get
            {
                return this._EventID;
            }
            set
            {
                if ((this._EventID != value))
                {
                    this.SendPropertyChanging();
                    this._EventID = value;
                    this.SendPropertyChanged("EventID");
                }
            }
        }

        [Column(Storage = "_EventName", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string EventName
        {
            get
            {
                return this._EventName;
            }
            set
            {
                if ((this._EventName != value))
                {
                    this.SendPropertyChanging();
                    this._EventName = value;
                    this.SendPropertyChanged("EventName");
                }
            }
        }

        /// <summary>
        /// The value is stored as a plain int, and the setter accepts any value. The meaning and
        /// valid range of delivery modes are therefore fixed outside this class.
        /// </summary>
        [Column(Storage = "_DeliveryMode", DbType = "Int NOT NULL")]
        public int DeliveryMode
        {
            get
            {
                return this._DeliveryMode;
            }
            set
            {
                if ((this._DeliveryMode != value))
                {
                    this.SendPropertyChanging();
                    this._DeliveryMode = value;
                    this.SendPropertyChanged("DeliveryMode");
                }
            }
        }

        /// <summary>
        /// Subject and body are columns of unbounded length; only the body is required, since the
        /// repository stores no subject for SMS templates. This class does not parse any
        /// placeholders inside them.
        /// </summary>
        [Column(Storage = "_TemplateSubject", DbType = "NVarChar(MAX)")]
        public string TemplateSubject
        {
            get
            {
                return this._TemplateSubject;
            }
            set
            {
                if ((this._TemplateSubject != value))
                {
                    this.SendPropertyChanging();
                    this._TemplateSubject = value;
                    this.SendPropertyChanged("TemplateSubject");
                }
            }
        }

        [Column(Storage = "_TemplateBody", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string TemplateBody
        {
            get
            {
                return this._TemplateBody;
            }
            set
            {
                if ((this._TemplateBody != value))
                {
                    this.SendPropertyChanging();
                    this._TemplateBody = value;
                    this.SendPropertyChanged("TemplateBody");
                }
            }
        }

        /// <summary>
        /// IsActive and IsDeleted are independent bits, and nothing here ties one to the other.
        /// </summary>
        [Column(Storage = "_IsActive", DbType = "Bit NOT NULL")]
        public bool IsActive
        {
            get
            {
                return this._IsActive;
            }
            set
            {
                if ((this._IsActive != value))
                {
                    this.SendPropertyChanging();
                    this._IsActive = value;
                    this.SendPropertyChanged("IsActive");
                }
            }
        }

        [Column(Storage = "_IsDeleted", DbType = "Bit NOT NULL")]
        public bool IsDeleted
        {
            get
            {
                return this._IsDeleted;
            }
            set
            {
                if ((this._IsDeleted != value))
                {
                    this.SendPropertyChanging();
                    this._IsDeleted = value;
                    this.SendPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// The column holds optional free text, and this class does not interpret its format.
        /// </summary>
        [Column(Storage = "_AttributeList", DbType = "NVarChar(MAX)")]
        public string AttributeList
        {
            get
            {
                return this._AttributeList;
            }
            set
            {
                if ((this._AttributeList != value))
                {
                    this.SendPropertyChanging();
                    this._AttributeList = value;
                    this.SendPropertyChanged("AttributeList");
                }
            }
        }

        /// <summary>
        /// The tenant is stored only on the template; ImageRecord has no tenant column of its own.
        /// </summary>
        [Column(Storage = "_TenantId", DbType = "BigInt NOT NULL")]
        public long TenantId
        {
            get
            {
                return this._TenantId;
            }
            set
            {
                if ((this._TenantId != value))
                {
                    this.SendPropertyChanging();
                    this._TenantId = value;
                    this.SendPropertyChanged("TenantId");
                }
            }
        }
        #endregion

        #region Entity Association (i.e FK columns)
        /// <summary>
        /// This is a one-to-many link in which children match when their TemplateId equals this Id.
        /// An image attached to a template that is not yet inserted copies Id 0 at that moment.
        /// </summary>
        [Association(Name = "Template_Attachment", Storage = "_Attachments", ThisKey = "Id", OtherKey = "TemplateId")]
        public EntitySet<AttachmentRecord> AttachmentRecords
        {
            get
            {
                return this._Attachments;
            }
            set
            {
                // Assign changes the contents of the existing set and does not replace the
                // EntitySet instance, so the attach and detach callbacks still apply to the new
                // children.
                this._Attachments.Assign(value);
            }
        }

        [Association(Name = "Template_Image", Storage = "_Images", ThisKey = "Id", OtherKey = "TemplateId")]
        public EntitySet<ImageRecord> ImageRecords
        {
            get
            {
                return this._Images;
            }
            set
            {
                this._Images.Assign(value);
            }
        }
        #endregion

        #region Event handler for property change notification

        /// <summary>
        /// LINQ to SQL's DataContext listens to this event to start tracking the object before its
        /// first change.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Send property change notification

        /// <summary>
        /// Raises the event only when a handler is attached, using the shared empty-name args.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds a fresh args object on each call, because listeners of this event receive the
        /// specific property name.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Entity Association helper methods.
        /// <summary>
        /// The attachments set calls this when a child is added. The template first reports a
        /// pending change, and then the child's TemplateRecord is pointed at this template so both
        /// sides of the link agree.
        /// </summary>
        private void attach_Attachments(AttachmentRecord entity)
        {
            this.SendPropertyChanging();
            entity.TemplateRecord = this;
        }

        /// <summary>
        /// This runs when a child leaves the set; clearing its TemplateRecord breaks the
        /// back-reference.
        /// </summary>
        private void detach_Attachments(AttachmentRecord entity)
        {
            this.SendPropertyChanging();
            entity.TemplateRecord = null;
        }

        /// <summary>
        /// Works like attach_Attachments, but for images. For example, t.ImageRecords.Add(img) ends
        /// here and sets img.TemplateRecord = t, and ImageRecord's setter then copies t.Id into
        /// img.TemplateId.
        /// </summary>
        private void attach_Images(ImageRecord entity)
        {
            this.SendPropertyChanging();
            entity.TemplateRecord = this;
        }

        /// <summary>
        /// Works like detach_Attachments, but for images. Setting ImageRecord's TemplateRecord to
        /// null also resets that child's TemplateId to 0.
        /// </summary>
        private void detach_Images(ImageRecord entity)
        {
            this.SendPropertyChanging();
            entity.TemplateRecord = null;
        }
        #endregion
    }
}
