/*
 * Heartbeat store on the Heartbeats table. The connection string is the tenant's configuration item
 * HeartbeatConnectionString in section Heartbeat. A heartbeat is identified by tenant, service name
 * and host; searches are ordered by service name and host, and a page is PageIndex (from 0) of
 * RecordCount rows when RecordCount is above 0. A database that cannot be reached surfaces as
 * SqlRepositoryNotAccessibleException.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    /// <summary>
    /// The constructor's tenantId is the tenant used by RemoveHeartbeat, the default for searches,
    /// and the tenant given to exceptions. The other methods use their own tenantID argument.
    /// </summary>
    public class SqlHeartbeatRepository : IHeartbeatRepository
    {
        private long tenantId;
        /// <summary>
        /// Read once, in the constructor, from the tenant's Heartbeat configuration section.
        /// </summary>
        private string connectionString;

        public SqlHeartbeatRepository(long tenantId)
        {
            this.tenantId = tenantId;
            connectionString = Convert.ToString(new SqlConfigurationManager().GetConfigurationItem(HeartbeatConstants.HEARTBEATCONNECTIONSTRING, tenantId, HeartbeatConstants.HEARTBEATSECTIONKEY));
        }

        public bool FindHeartbeat(Heartbeat heartbeat, long tenantID)
        {
            return Use(dataContext => Find(dataContext, heartbeat, tenantID) != null);
        }

        /// <summary>
        /// Inserts without checking for an existing row with the same tenant, service name and
        /// host. Returns true on every path that doesn't throw.
        /// </summary>
        public bool AddHeartbeat(Heartbeat heartbeat, long tenantID)
        {
            return Use(dataContext =>
            {
                dataContext.HeartbeatRecords.InsertOnSubmit(new HeartbeatRecord
                {
                    TenantId = tenantID,
                    ServiceID = heartbeat.ServiceID,
                    ServiceName = heartbeat.ServiceName,
                    Host = heartbeat.Host,
                    TimeStamp = heartbeat.TimeStamp,
                    Status = heartbeat.Status
                });
                dataContext.SubmitChanges();
                return true;
            });
        }

        /// <summary>
        /// ServiceName and Host locate the row and are not changed. Only ServiceID, TimeStamp and
        /// Status are written, and false means no row matched.
        /// </summary>
        public bool UpdateHeartbeat(Heartbeat heartbeat, long tenantID)
        {
            return Use(dataContext =>
            {
                HeartbeatRecord record = Find(dataContext, heartbeat, tenantID);
                if (record == null)
                {
                    return false;
                }
                record.ServiceID = heartbeat.ServiceID;
                record.TimeStamp = heartbeat.TimeStamp;
                record.Status = heartbeat.Status;
                dataContext.SubmitChanges();
                return true;
            });
        }

        public IList<Heartbeat> GetHeartbeats(HeartbeatSearchParameter heartbeatSearchParameters)
        {
            return Use(dataContext =>
            {
                // A positive TenantID in the filter replaces the constructor's tenant.
                long searchTenantId = heartbeatSearchParameters.TenantID > 0 ? heartbeatSearchParameters.TenantID : tenantId;
                IQueryable<HeartbeatRecord> records = dataContext.HeartbeatRecords.Where(record => record.TenantId == searchTenantId);
                if (heartbeatSearchParameters.ServiceID > 0)
                {
                    records = records.Where(record => record.ServiceID == heartbeatSearchParameters.ServiceID);
                }
                if (!string.IsNullOrEmpty(heartbeatSearchParameters.Host))
                {
                    records = records.Where(record => record.Host == heartbeatSearchParameters.Host);
                }
                if (!string.IsNullOrEmpty(heartbeatSearchParameters.ServiceName))
                {
                    records = records.Where(record => record.ServiceName == heartbeatSearchParameters.ServiceName);
                }
                // HeartbeatStatus.None means no status filter. The status is copied into an int
                // first so the comparison uses the stored int column.
                if (heartbeatSearchParameters.Status != HeartbeatStatus.None)
                {
                    int status = (int)heartbeatSearchParameters.Status;
                    records = records.Where(record => record.Status == status);
                }
                // Ordering comes before paging so that each page is a fixed slice of one order.
                // With PageIndex 2 and RecordCount 10, rows 21 to 30 are returned.
                records = records.OrderBy(record => record.ServiceName).ThenBy(record => record.Host);
                PagingParameters paging = heartbeatSearchParameters.PagingParameters;
                // A null PagingParameters or a RecordCount of 0 or less returns every matching
                // row.
                if (paging != null && paging.RecordCount > 0)
                {
                    records = records.Skip(paging.PageIndex * paging.RecordCount).Take(paging.RecordCount);
                }
                // ToList runs the SQL before Select, so the Heartbeat objects are built in memory.
                // TenantId is not copied into them.
                return records.ToList().Select(record => new Heartbeat
                {
                    ServiceID = record.ServiceID,
                    ServiceName = record.ServiceName,
                    Host = record.Host,
                    TimeStamp = record.TimeStamp,
                    Status = record.Status
                }).ToList();
            });
        }

        /// <summary>
        /// Takes no tenant argument and uses the tenant given to the constructor.
        /// </summary>
        public bool RemoveHeartbeat(Heartbeat heartbeat)
        {
            return Use(dataContext =>
            {
                HeartbeatRecord record = Find(dataContext, heartbeat, tenantId);
                if (record == null)
                {
                    return false;
                }
                dataContext.HeartbeatRecords.DeleteOnSubmit(record);
                dataContext.SubmitChanges();
                return true;
            });
        }

        public Array GetHostName(long tenantID)
        {
            // Distinct host names of the tenant, sorted, returned as a string array typed as
            // Array.
            return Use(dataContext => dataContext.HeartbeatRecords.Where(record => record.TenantId == tenantID).Select(record => record.Host).Distinct().OrderBy(host => host).ToArray());
        }

        public Array GetServiceName(long tenantID)
        {
            return Use(dataContext => dataContext.HeartbeatRecords.Where(record => record.TenantId == tenantID).Select(record => record.ServiceName).Distinct().OrderBy(name => name).ToArray());
        }

        /// <summary>
        /// Changes only Status. It returns false when no row with this tenant, service name and
        /// host exists.
        /// </summary>
        public bool SetStatus(int status, Heartbeat heartbeat, long tenantID)
        {
            return Use(dataContext =>
            {
                HeartbeatRecord record = Find(dataContext, heartbeat, tenantID);
                if (record == null)
                {
                    return false;
                }
                record.Status = status;
                dataContext.SubmitChanges();
                return true;
            });
        }

        private static HeartbeatRecord Find(HeartbeatDataContext dataContext, Heartbeat heartbeat, long tenantID)
        {
            // Returns the first match or null. The callers treat null as "not found" rather than
            // as an error.
            return dataContext.HeartbeatRecords.FirstOrDefault(record => record.TenantId == tenantID && record.ServiceName == heartbeat.ServiceName && record.Host == heartbeat.Host);
        }

        /// <summary>
        /// Opens a new context for each call. Only DbException is mapped, to
        /// SqlRepositoryNotAccessibleException for the constructor's tenant, and nothing is logged
        /// here.
        /// </summary>
        private T Use<T>(Func<HeartbeatDataContext, T> work)
        {
            try
            {
                using (HeartbeatDataContext dataContext = new HeartbeatDataContext(connectionString))
                {
                    return work(dataContext);
                }
            }
            catch (DbException)
            {
                throw new SqlRepositoryNotAccessibleException(tenantId);
            }
        }
    }
}
