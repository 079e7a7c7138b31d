namespace Obrobex.Quarilia.Core.NotificationEngine
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="NotificationEngine.Attachments")]
	public partial class AttachmentRecord : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private long _Id;
		
		private long _TemplateId;
		
		private string _AttachmentFileName;
		
		private string _AttachmentExtension;
		
		private System.Guid _RowId;
		
		private System.Data.Linq.Binary _AttachmentData;
		
		private long _AttachmentSize;
		
		private bool _IsDelete;
		
		private EntityRef<TemplateRecord> _Template;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnIdChanging(long value);
    partial void OnIdChanged();
    partial void OnTemplateIdChanging(long value);
    partial void OnTemplateIdChanged();
    partial void OnAttachmentFileNameChanging(string value);
    partial void OnAttachmentFileNameChanged();
    partial void OnAttachmentExtensionChanging(string value);
    partial void OnAttachmentExtensionChanged();
    partial void OnRowIdChanging(System.Guid value);
    partial void OnRowIdChanged();
    partial void OnAttachmentDataChanging(System.Data.Linq.Binary value);
    partial void OnAttachmentDataChanged();
    partial void OnAttachmentSizeChanging(long value);
    partial void OnAttachmentSizeChanged();
    partial void OnIsDeleteChanging(bool value);
    partial void OnIsDeleteChanged();
    #endregion
		
		public AttachmentRecord()
		{
			this._Template = default(EntityRef<TemplateRecord>);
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateId", DbType="BigInt NOT NULL")]
		public long TemplateId
		{
			get
			{
				return this._TemplateId;
			}
			set
			{
				if ((this._TemplateId != value))
				{
					if (this._Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTemplateIdChanging(value);
					this.SendPropertyChanging();
					this._TemplateId = value;
					this.SendPropertyChanged("TemplateId");
					this.OnTemplateIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttachmentFileName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string AttachmentFileName
		{
			get
			{
				return this._AttachmentFileName;
			}
			set
			{
				if ((this._AttachmentFileName != value))
				{
					this.OnAttachmentFileNameChanging(value);
					this.SendPropertyChanging();
					this._AttachmentFileName = value;
					this.SendPropertyChanged("AttachmentFileName");
					this.OnAttachmentFileNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttachmentExtension", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string AttachmentExtension
		{
			get
			{
				return this._AttachmentExtension;
			}
			set
			{
				if ((this._AttachmentExtension != value))
				{
					this.OnAttachmentExtensionChanging(value);
					this.SendPropertyChanging();
					this._AttachmentExtension = value;
					this.SendPropertyChanged("AttachmentExtension");
					this.OnAttachmentExtensionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RowId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid RowId
		{
			get
			{
				return this._RowId;
			}
			set
			{
				if ((this._RowId != value))
				{
					this.OnRowIdChanging(value);
					this.SendPropertyChanging();
					this._RowId = value;
					this.SendPropertyChanged("RowId");
					this.OnRowIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttachmentData", DbType="VarBinary(MAX)", UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary AttachmentData
		{
			get
			{
				return this._AttachmentData;
			}
			set
			{
				if ((this._AttachmentData != value))
				{
					this.OnAttachmentDataChanging(value);
					this.SendPropertyChanging();
					this._AttachmentData = value;
					this.SendPropertyChanged("AttachmentData");
					this.OnAttachmentDataChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AttachmentSize", DbType="BigInt NOT NULL")]
		public long AttachmentSize
		{
			get
			{
				return this._AttachmentSize;
			}
			set
			{
				if ((this._AttachmentSize != value))
				{
					this.OnAttachmentSizeChanging(value);
					this.SendPropertyChanging();
					this._AttachmentSize = value;
					this.SendPropertyChanged("AttachmentSize");
					this.OnAttachmentSizeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsDelete", DbType="Bit NOT NULL")]
		public bool IsDelete
		{
			get
			{
				return this._IsDelete;
			}
			set
			{
				if ((this._IsDelete != value))
				{
					this.OnIsDeleteChanging(value);
					this.SendPropertyChanging();
					this._IsDelete = value;
					this.SendPropertyChanged("IsDelete");
					this.OnIsDeleteChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Template_Attachment", Storage="_Template", ThisKey="TemplateId", OtherKey="Id", IsForeignKey=true)]
		public TemplateRecord TemplateRecord
		{
			get
			{
				return this._Template.Entity;
			}
			set
			{
				TemplateRecord previousValue = this._Template.Entity;
				if (((previousValue != value) 
							|| (this._Template.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Template.Entity = null;
						previousValue.AttachmentRecords.Remove(this);
					}
					this._Template.Entity = value;
					if ((value != null))
					{
						value.AttachmentRecords.Add(this);
						this._TemplateId = value.Id;
					}
					else
					{
						this._TemplateId = default(long);
					}
					this.SendPropertyChanged("TemplateRecord");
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
