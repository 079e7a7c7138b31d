using System;
using System.Linq;
using Obrobex.Quarilia.Framework.Core.Diagnostics;
using Xunit;

namespace Backend.Tests
{
    public class HeartbeatManagerTests
    {
        private const long Tenant = 921;

        private static HeartbeatManager NewHeartbeatManager(long tenantId, string connectionString)
        {
            TestTenant.Configure(tenantId, "ApplicationType", "CurrentSource", "Sql");
            TestTenant.Configure(tenantId, "Heartbeat", "HeartbeatConnectionString", connectionString);
            return new HeartbeatManager(tenantId);
        }

        private static Heartbeat Beat(string service, string host, int status = 2)
        {
            return new Heartbeat { ServiceID = 7, ServiceName = service, Host = host, TimeStamp = new DateTime(2026, 12, 24, 12, 0, 0), Status = status };
        }

        [Fact]
        public void HeartbeatsAreAddedSearchedPagedSetAndRemoved()
        {
            var manager = NewHeartbeatManager(Tenant, TestTenant.Database);
            foreach (var host in new[] { "host-a", "host-b" })
                manager.RemoveHeartbeat(Beat("Mailer", host));

            Assert.True(manager.AddHeartbeat(Beat("Mailer", "host-a"), Tenant));
            Assert.True(manager.AddHeartbeat(Beat("Mailer", "host-b", 1), Tenant));
            Assert.True(manager.AddHeartbeat(Beat("Mailer", "host-a", 1), Tenant));

            var stopped = manager.GetHeartbeats(new HeartbeatSearchParameter { ServiceName = "Mailer", Status = HeartbeatStatus.Stopped });
            Assert.Equal(new[] { "host-a", "host-b" }, stopped.Select(beat => beat.Host));
            var secondPage = manager.GetHeartbeats(new HeartbeatSearchParameter { PagingParameters = new PagingParameters { PageIndex = 1, RecordCount = 1 } });
            Assert.Equal("host-b", secondPage.Single().Host);
            Assert.Equal(new[] { "host-a", "host-b" }, manager.GetHostName(Tenant).Cast<string>());
            Assert.Equal(new[] { "Mailer" }, manager.GetServiceName(Tenant).Cast<string>());
            Assert.Empty(manager.GetHostName(Tenant + 2));
            Assert.Empty(manager.GetServiceName(Tenant + 2));

            Assert.True(manager.SetStatus((int)HeartbeatStatus.Running, Beat("Mailer", "host-b"), Tenant));
            Assert.Equal("host-b", manager.GetHeartbeats(new HeartbeatSearchParameter { Status = HeartbeatStatus.Running }).Single().Host);

            Assert.True(manager.RemoveHeartbeat(Beat("Mailer", "host-a")));
            Assert.False(manager.RemoveHeartbeat(Beat("Mailer", "host-a")));
            Assert.Equal(new[] { "host-b" }, manager.GetHostName(Tenant).Cast<string>());
        }

        [Fact]
        public void InvalidHeartbeatsAndUnreachableStoreAreRefused()
        {
            var manager = NewHeartbeatManager(Tenant, TestTenant.Database);
            var invalid = Assert.Throws<InvalidHeartbeatException>(() => manager.AddHeartbeat(Beat(" ", "host-a"), Tenant));
            Assert.Equal("Invalid heartbeat.", invalid.Message);
            Assert.Throws<InvalidHeartbeatException>(() => manager.RemoveHeartbeat(Beat("Mailer", null)));

            var unreachable = NewHeartbeatManager(922, "Host=localhost;Port=1;Database=none;Username=none;Password=none");
            Assert.Throws<SqlRepositoryNotAccessibleException>(() => unreachable.AddHeartbeat(Beat("Mailer", "host-a"), 922));
        }
    }
}
