/*
 * LINQ to SQL context for the configuration store: one table of ConfigurationStore rows, each a
 * tenant id, a section name, a key and a value held as text. The connection is opened through
 * DbConnectionFactory, which the app.config setting points at the database in use.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    [Database(Name = "QuariliaConfiguration")]
    public partial class ConfigurationManagerDataDataContext : DataContext
    {
        private static MappingSource mappingSource = new AttributeMappingSource();

        public ConfigurationManagerDataDataContext(string connection) :
                base(DbConnectionFactory.Create(connection), mappingSource)
        {
        }

        public Table<ConfigurationStore> ConfigurationStores
        {
            get { return this.GetTable<ConfigurationStore>(); }
        }
    }

    [Table(Name = "dbo.ConfigurationStores")]
    public partial class ConfigurationStore
    {
        [Column(AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int ConfigurationStoreId { get; set; }

        [Column(DbType = "BigInt NOT NULL")]
        public long TenantId { get; set; }

        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string ConfigurationSection { get; set; }

        [Column(DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string ConfigurationKey { get; set; }

        [Column(DbType = "NVarChar(MAX)")]
        public string ConfigurationValue { get; set; }
    }
}
