/*
 * Maps one row of NotificationEngine.Images to a LINQ to SQL tracked object belonging to one
 * TemplateRecord; the row holds an image's name, extension, bytes and size. The TemplateRecord
 * property and the template's ImageRecords set keep each other in step: assigning either side
 * fixes the other and copies the parent's Id into TemplateId. Once that link is loaded or
 * assigned, TemplateId can no longer be changed directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    [System.Data.Linq.Mapping.TableAttribute(Name="NotificationEngine.Images")]
	public class ImageRecord : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private long _Id;
		
		/// <summary>
		/// While the link is set, the TemplateRecord setter writes this field directly and raises
		/// no TemplateId events.
		/// </summary>
		private long _TemplateId;
		
		private string _ImageName;
		
		private string _ImageExtension;
		
		private System.Guid _RowId;
		
		private System.Data.Linq.Binary _ImageData;

        private long _ImageSize;

        private bool _IsDelete;

		/// <summary>
		/// The HasLoadedOrAssignedValue flag on this reference decides whether TemplateId may still
		/// be set directly.
		/// </summary>
		private EntityRef<TemplateRecord> _Template;

	
		public ImageRecord()
		{
			// The reference starts neither loaded nor assigned, so TemplateId stays writable until
			// a parent is loaded or assigned.
			this._Template = default(EntityRef<TemplateRecord>);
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
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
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
					// Once the parent reference is loaded or assigned, changing only the key would
					// contradict it, so the change must go through TemplateRecord. Setting the
					// same value is still allowed, because the equality check runs first.
					if (this._Template.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TemplateId = value;
					this.SendPropertyChanged("TemplateId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ImageName
		{
			get
			{
				return this._ImageName;
			}
			set
			{
				if ((this._ImageName != value))
				{
					this.SendPropertyChanging();
					this._ImageName = value;
					this.SendPropertyChanged("ImageName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageExtension", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ImageExtension
		{
			get
			{
				return this._ImageExtension;
			}
			set
			{
				if ((this._ImageExtension != value))
				{
					this.SendPropertyChanging();
					this._ImageExtension = value;
					this.SendPropertyChanged("ImageExtension");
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
					this.SendPropertyChanging();
					this._RowId = value;
					this.SendPropertyChanged("RowId");
				}
			}
		}
		
		/// <summary>
		/// This column is left out of optimistic concurrency checks, so updates and deletes do not
		/// compare the stored bytes with the original.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageData", DbType="VarBinary(MAX)", UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary ImageData
		{
			get
			{
				return this._ImageData;
			}
			set
			{
				if ((this._ImageData != value))
				{
					this.SendPropertyChanging();
					this._ImageData = value;
					this.SendPropertyChanged("ImageData");
				}
			}
		}
		
		/// <summary>
		/// The size is set separately from ImageData; nothing in this class derives it from the
		/// byte length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ImageSize", DbType="BigInt NOT NULL")]
		public long ImageSize
		{
			get
			{
				return this._ImageSize;
			}
			set
			{
				if ((this._ImageSize != value))
				{
					this.SendPropertyChanging();
					this._ImageSize = value;
					this.SendPropertyChanged("ImageSize");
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
					this.SendPropertyChanging();
					this._IsDelete = value;
					this.SendPropertyChanged("IsDelete");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Template_Image", Storage="_Template", ThisKey="TemplateId", OtherKey="Id", IsForeignKey=true)]
        public TemplateRecord TemplateRecord
		{
			get
			{
				return this._Template.Entity;
			}
			set
			{
                TemplateRecord previousValue = this._Template.Entity;
				// The setter proceeds when the parent really changes, or when nothing has been
				// loaded or assigned yet. That second case means assigning null to a fresh record
				// still marks the link as assigned.
				if (((previousValue != value) 
							|| (this._Template.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
                        // The link is cleared before Remove. When detach_Images calls this setter
                        // with null, it finds null equal to null on an assigned link, does
                        // nothing, and the recursion stops.
                        this._Template.Entity=null;
						previousValue.ImageRecords.Remove(this);
					}
                    // The link is set before Add for the same reason: attach_Images calls back
                    // into this setter with the same template and finds nothing to change.
                    this._Template.Entity=value;
					if ((value != null))
					{
						value.ImageRecords.Add(this);
						// Copies the parent's current Id. For example, a template with Id 42 gives
						// TemplateId 42, while a template that has not been inserted gives 0.
						this._TemplateId = value.Id;
					}
					else
					{
						// Clearing the parent resets the key to 0.
						this._TemplateId = default(long);
					}
					this.SendPropertyChanged("TemplateRecord");
				}
			}
		}

        #region Event handler for property change notification

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Send property change notification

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
        #endregion
    }
}
