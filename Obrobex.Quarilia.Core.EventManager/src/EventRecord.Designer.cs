namespace Obrobex.Quarilia.Core.EventManager
{
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.ComponentModel;


    [global::System.Data.Linq.Mapping.TableAttribute(Name="EventManager.Events")]
    public partial class EventRecord : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
        private long _Id;
        private long _EventId;
        private string _EventName;
        private long _EntityId;
        private string _EntityName;
        private bool _NotificationEnabled;
        private bool _NotifyAllSubscribers;
        private long _TenantId;

        #region Extensibility Method Definitions
        partial void OnCreated();
        partial void OnIdChanging(long value);
        partial void OnIdChanged();
        partial void OnEventIdChanging(long value);
        partial void OnEventIdChanged();
        partial void OnEventNameChanging(string value);
        partial void OnEventNameChanged();
        partial void OnEntityIdChanging(long value);
        partial void OnEntityIdChanged();
        partial void OnEntityNameChanging(string value);
        partial void OnEntityNameChanged();
        partial void OnNotificationEnabledChanging(bool value);
        partial void OnNotificationEnabledChanged();
        partial void OnNotifyAllSubscribersChanging(bool value);
        partial void OnNotifyAllSubscribersChanged();
        partial void OnTenantIdChanging(long value);
        partial void OnTenantIdChanged();
        #endregion

        public EventRecord()
        {
            OnCreated();
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="BigInt NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if ((this._Id != value))
                {
                    this.OnIdChanging(value);
                    this.SendPropertyChanging();
                    this._Id = value;
                    this.SendPropertyChanged("Id");
                    this.OnIdChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventId", DbType="BigInt NOT NULL")]
        public long EventId
        {
            get
            {
                return this._EventId;
            }
            set
            {
                if ((this._EventId != value))
                {
                    this.OnEventIdChanging(value);
                    this.SendPropertyChanging();
                    this._EventId = value;
                    this.SendPropertyChanged("EventId");
                    this.OnEventIdChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EventName", DbType="NVarChar(MAX)")]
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
                    this.OnEventNameChanging(value);
                    this.SendPropertyChanging();
                    this._EventName = value;
                    this.SendPropertyChanged("EventName");
                    this.OnEventNameChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntityId", DbType="BigInt NOT NULL")]
        public long EntityId
        {
            get
            {
                return this._EntityId;
            }
            set
            {
                if ((this._EntityId != value))
                {
                    this.OnEntityIdChanging(value);
                    this.SendPropertyChanging();
                    this._EntityId = value;
                    this.SendPropertyChanged("EntityId");
                    this.OnEntityIdChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EntityName", DbType="NVarChar(MAX)")]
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
                    this.OnEntityNameChanging(value);
                    this.SendPropertyChanging();
                    this._EntityName = value;
                    this.SendPropertyChanged("EntityName");
                    this.OnEntityNameChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotificationEnabled", DbType="Bit NOT NULL")]
        public bool NotificationEnabled
        {
            get
            {
                return this._NotificationEnabled;
            }
            set
            {
                if ((this._NotificationEnabled != value))
                {
                    this.OnNotificationEnabledChanging(value);
                    this.SendPropertyChanging();
                    this._NotificationEnabled = value;
                    this.SendPropertyChanged("NotificationEnabled");
                    this.OnNotificationEnabledChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NotifyAllSubscribers", DbType="Bit NOT NULL")]
        public bool NotifyAllSubscribers
        {
            get
            {
                return this._NotifyAllSubscribers;
            }
            set
            {
                if ((this._NotifyAllSubscribers != value))
                {
                    this.OnNotifyAllSubscribersChanging(value);
                    this.SendPropertyChanging();
                    this._NotifyAllSubscribers = value;
                    this.SendPropertyChanged("NotifyAllSubscribers");
                    this.OnNotifyAllSubscribersChanged();
                }
            }
        }
        
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TenantId", DbType="BigInt NOT NULL")]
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
                    this.OnTenantIdChanging(value);
                    this.SendPropertyChanging();
                    this._TenantId = value;
                    this.SendPropertyChanged("TenantId");
                    this.OnTenantIdChanged();
                }
            }
        }
        
        public event PropertyChangingEventHandler PropertyChanging;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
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
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }


}
#pragma warning restore 1591
