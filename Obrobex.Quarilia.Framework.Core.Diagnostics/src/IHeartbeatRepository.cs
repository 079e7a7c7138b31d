/*
 * Contract of a heartbeat store: find, add, update and remove a service's heartbeat, set its
 * status, search heartbeats, and read a tenant's distinct host and service names.
 */
using System;
using System.Collections.Generic;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    public interface IHeartbeatRepository
    {
        bool FindHeartbeat(Heartbeat heartbeat, long tenantID);
        bool AddHeartbeat(Heartbeat heartbeat, long tenantID);
        bool UpdateHeartbeat(Heartbeat heartbeat, long tenantID);
        IList<Heartbeat> GetHeartbeats(HeartbeatSearchParameter heartbeatSearchParameters);
        bool RemoveHeartbeat(Heartbeat heartbeat);
        Array GetHostName(long tenantID);
        Array GetServiceName(long tenantID);
        bool SetStatus(int status, Heartbeat heartbeat, long tenantID);
    }
}
