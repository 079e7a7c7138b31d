/*
 * Maps the NotificationEngine.Subscriptions table to SubscriptionRecord through LINQ to SQL
 * attributes and exposes it through a DataContext. Every constructor without its own MappingSource
 * shares one static attribute mapping. The parameterless constructor reads its connection string
 * from the application settings. Each record property raises PropertyChanging before a real change
 * and PropertyChanged after it, which lets the DataContext track edits and update only changed
 * records on SubmitChanges. Each row carries a TenantId and separate IsActive and IsDeleted flags.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.ComponentModel;
using System;
using Obrobex.Quarilia.Core.NotificationEngine.Properties;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// LINQ to SQL uses this database name only when the connection string names no database.
    /// </summary>
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name = "NotificationEngine")]
    public class SubscriptionDataContext : System.Data.Linq.DataContext
    {

        /// <summary>
        /// Built once per process and shared by instances, so the mapping attributes are read once;
        /// the two constructors that accept a MappingSource use the caller's instead.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
        /// <summary>
        /// Reads the NotificationEngineConnectionString2 setting and not the other connection
        /// strings in Settings; use another constructor to connect elsewhere.
        /// </summary>
        public SubscriptionDataContext() :
                base(DbConnectionFactory.Create(Obrobex.Quarilia.Core.NotificationEngine.Properties.Settings.Default.NotificationEngineConnectionString2), mappingSource)
        {
        }

        public SubscriptionDataContext(string connection) :
                base(DbConnectionFactory.Create(connection), mappingSource)
        {
        }

        public SubscriptionDataContext(System.Data.IDbConnection connection) :
                base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Lets a caller supply another mapping, such as an XML mapping, in place of the attributes
        /// on SubscriptionRecord.
        /// </summary>
        public SubscriptionDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(DbConnectionFactory.Create(connection), mappingSource)
        {
        }

        public SubscriptionDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
                base(connection, mappingSource)
        {
        }

        /// <summary>
        /// Queries on this table run lazily; rows added with InsertOnSubmit reach the database only
        /// when SubmitChanges is called on this context.
        /// </summary>
        public System.Data.Linq.Table<SubscriptionRecord> SubscriptionRecords
        {
            get
            {
                return this.GetTable<SubscriptionRecord>();
            }
        }
    }

    /// <summary>
    /// Schema-qualified name: the NotificationEngine schema and the Subscriptions table.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "NotificationEngine.Subscriptions")]
    public class SubscriptionRecord : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object with an empty property name is sent for every changing event, so
        /// handlers learn that the record is about to change but not which property.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private long _Id;

        private long _EventID;

        private string _EventName;

        private long _UserID;

        private string _UserName;

        private int _DeliveryMode;

        private string _EmailAddress;

        private string _MobileNumber;

        private bool _IsDeleted;

        private bool _IsActive;

        private long _TenantId;

        public SubscriptionRecord()
        {
        }

        /// <summary>
        /// The database assigns the identity; with AutoSync.OnInsert, LINQ to SQL reads it back
        /// into Id after the insert, so a new record holds 0 until SubmitChanges.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Id", AutoSync = AutoSync.OnInsert, DbType = "BigInt NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Equal values raise no events, so assigning the current value leaves the record
                // unmodified in the change tracker; every property setter below follows this
                // pattern.
                if ((this._Id != value))
                {
                    // Raised before the field is written, so the tracker can take the original
                    // values first.
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EventID", DbType = "BigInt NOT NULL")]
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

        /// <summary>
        /// CanBeNull = false together with NOT NULL means a record with a null EventName cannot be
        /// submitted; the same holds for UserName.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EventName", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UserID", DbType = "BigInt NOT NULL")]
        public long UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                if ((this._UserID != value))
                {
                    this.SendPropertyChanging();
                    this._UserID = value;
                    this.SendPropertyChanged("UserID");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_UserName", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string UserName
        {
            get
            {
                return this._UserName;
            }
            set
            {
                if ((this._UserName != value))
                {
                    this.SendPropertyChanging();
                    this._UserName = value;
                    this.SendPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// Stored as a plain int; Subscription.Validate accepts only 0 to 4 for its delivery mode.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DeliveryMode", DbType = "Int NOT NULL")]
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
        /// One nullable string column, while Subscription holds a list of addresses; MobileNumber
        /// below is stored the same way.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_EmailAddress", DbType = "NVarChar(MAX)")]
        public string EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                if ((this._EmailAddress != value))
                {
                    this.SendPropertyChanging();
                    this._EmailAddress = value;
                    this.SendPropertyChanged("EmailAddress");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MobileNumber", DbType = "NVarChar(MAX)")]
        public string MobileNumber
        {
            get
            {
                return this._MobileNumber;
            }
            set
            {
                if ((this._MobileNumber != value))
                {
                    this.SendPropertyChanging();
                    this._MobileNumber = value;
                    this.SendPropertyChanged("MobileNumber");
                }
            }
        }

        /// <summary>
        /// IsDeleted and IsActive are separate NOT NULL flags; Subscription has IsActive but no
        /// deleted flag.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsDeleted", DbType = "Bit NOT NULL")]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_IsActive", DbType = "Bit NOT NULL")]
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

        /// <summary>
        /// Every row carries its tenant, so a query meant for one tenant has to filter on this
        /// column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_TenantId", DbType = "BigInt NOT NULL")]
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

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so a subclass can change how notification is raised; with no subscribers,
        /// nothing is raised.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                // Builds a new args object per call to carry the property name, unlike the shared
                // changing args.
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
