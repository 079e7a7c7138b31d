/*
 * LINQ to SQL context of the heartbeat store: one row per tenant, service name and host.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    /// <summary>
    /// The connection is opened through DbConnectionFactory, so the ADO.NET provider follows the
    /// QuariliaDataProvider app setting.
    /// </summary>
    public class HeartbeatDataContext : DataContext
    {
        /// <summary>
        /// Static, so the attribute mapping is built once and shared by every instance.
        /// </summary>
        private static MappingSource mappingSource = new AttributeMappingSource();

        public HeartbeatDataContext(string connection) :
                base(DbConnectionFactory.Create(connection), mappingSource)
        {
        }

        public Table<HeartbeatRecord> HeartbeatRecords
        {
            get { return this.GetTable<HeartbeatRecord>(); }
        }
    }

    [Table(Name = "dbo.Heartbeats")]
    public class HeartbeatRecord
    {
        /// <summary>
        /// The database generates HeartbeatId, and AutoSync.OnInsert reads the value back into the
        /// record after an insert.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public long HeartbeatId { get; set; }
        [Column] public long TenantId { get; set; }
        /// <summary>
        /// SqlHeartbeatRepository's Find does not look at ServiceID; it matches rows on tenant,
        /// service name and host.
        /// </summary>
        [Column] public int ServiceID { get; set; }
        [Column] public string ServiceName { get; set; }
        [Column] public string Host { get; set; }
        [Column] public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Holds a HeartbeatStatus value cast to int.
        /// </summary>
        [Column] public int Status { get; set; }
    }
}
