/*
 * LINQ to SQL context for the event database, exposing one table of EventRecord rows. Every
 * constructor passes the shared attribute mapping and then calls the OnCreated hook.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Core.EventManager{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="EventManager")]
	public partial class EventDataContext : DataContext
	{
		/// <summary>
		/// Static, so the attribute mapping is built once and reused by all contexts of this type.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion
		
		/// <summary>
		/// The connection string comes from application settings, so this overload depends on that
		/// setting being present.
		/// </summary>
		public EventDataContext() : 
				base(DbConnectionFactory.Create(global::Obrobex.Quarilia.Core.EventManager.Properties.Settings.Default.EventManagerConnectionString1), mappingSource)
		{
			OnCreated();
		}
		
		public EventDataContext(string connection) : 
				base(DbConnectionFactory.Create(connection), mappingSource)
		{
			OnCreated();
		}
		
		public EventDataContext(IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public EventDataContext(string connection, MappingSource mappingSource) : 
				base(DbConnectionFactory.Create(connection), mappingSource)
		{
			OnCreated();
		}
		
		public EventDataContext(IDbConnection connection, MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<EventRecord> EventRecords
		{
			get
			{
				return this.GetTable<EventRecord>();
			}
		}
	}
}
#pragma warning restore 1591
