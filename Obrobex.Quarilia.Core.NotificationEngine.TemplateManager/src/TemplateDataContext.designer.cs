namespace Obrobex.Quarilia.Core.NotificationEngine
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="NotificationEngine")]
	public partial class TemplateDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
		public TemplateDataContext() : 
				base(DbConnectionFactory.Create(global::Obrobex.Quarilia.Core.NotificationEngine.Properties.Settings.Default.NotificationEngineConnectionString2), mappingSource)
		{
			OnCreated();
		}
		
		public TemplateDataContext(string connection) : 
				base(DbConnectionFactory.Create(connection), mappingSource)
		{
			OnCreated();
		}
		
		public TemplateDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public TemplateDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(DbConnectionFactory.Create(connection), mappingSource)
		{
			OnCreated();
		}
		
		public TemplateDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public System.Data.Linq.Table<AttachmentRecord> AttachmentRecords
		{
			get
			{
				return this.GetTable<AttachmentRecord>();
			}
		}
		
		public System.Data.Linq.Table<TemplateRecord> TemplateRecords
		{
			get
			{
				return this.GetTable<TemplateRecord>();
			}
		}
		
		public System.Data.Linq.Table<ImageRecord> ImageRecords
		{
			get
			{
				return this.GetTable<ImageRecord>();
			}
		}
	}
}
#pragma warning restore 1591
