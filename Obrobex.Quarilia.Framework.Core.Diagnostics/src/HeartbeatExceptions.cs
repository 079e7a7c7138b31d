/*
 * Heartbeat exceptions. Message is read from the tenant's resource store under the key named in
 * HeartbeatConstants, in the reading thread's UI culture.
 */
using System;
using System.Threading;
using Obrobex.Quarilia.Framework.Core.ResourceManager;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    [Serializable]
    public class InvalidHeartbeatException : Exception
    {
        /// <summary>
        /// Created for the tenant when the exception is constructed and used each time Message is
        /// read.
        /// </summary>
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public InvalidHeartbeatException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            // The culture is taken from the thread that reads Message, which can differ from the
            // thread that threw the exception.
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, "Exception", HeartbeatConstants.INVALIDHEARTBEATEXCEPTION).ToString(); }
        }
    }

    /// <summary>
    /// SqlHeartbeatRepository.Use throws this exception whenever the database call raises a
    /// DbException, and passes it the repository's own tenant.
    /// </summary>
    [Serializable]
    public class SqlRepositoryNotAccessibleException : Exception
    {
        private SqlResourceProvider resourceProvider;
        private long tenant;

        public SqlRepositoryNotAccessibleException(long tenant)
        {
            resourceProvider = new SqlResourceProvider(tenant);
            this.tenant = tenant;
        }

        public override string Message
        {
            get { return resourceProvider.GetResource(tenant, Thread.CurrentThread.CurrentUICulture.Name, "Exception", HeartbeatConstants.SQLREPOSITORYNOTACCESSIBLEEXCEPTION).ToString(); }
        }
    }
}
