/*
 * These tests run EventManager for tenant 911 against the test database. NewEventManager writes
 * the connection string into the tenant's configuration and removes events 1 and 2, ignoring ones
 * already absent, so each test starts without them. The remaining checks cover duplicate and
 * missing events, a database that can't be reached, and a resource key with no row.
 */
using System.Linq;
using Obrobex.Quarilia.Core.EventManager;
using Obrobex.Quarilia.Framework.Core.ResourceManager;
using Xunit;

namespace Backend.Tests
{
    public class EventManagerTests
    {
        private const long Tenant = 911;

        private static EventManager NewEventManager()
        {
            TestTenant.Configure(Tenant, "EventManager", "EventManagerConnectionString", TestTenant.Database);
            var manager = new EventManager(Tenant);
            foreach (var id in new long[] { 1, 2 })
            {
                try { manager.RemoveEvent(new EventDetails { EventId = id }, Tenant); }
                catch (EventNotFoundException) { }
            }
            return manager;
        }

        [Fact]
        public void EventsAreAddedSearchedCountedAndRemoved()
        {
            var manager = NewEventManager();
            Assert.True(manager.AddEvent(new EventDetails { EventId = 1, EventName = "OrderPlaced", EntityName = "Order" }, Tenant));
            Assert.True(manager.AddEvent(new EventDetails { EventId = 2, EventName = "OrderShipped", NotificationEnabled = true }, Tenant));

            // The search parameters name tenant 911 while the call passes 912, and event 1 of 911
            // is still expected to be found.
            Assert.Equal("OrderPlaced", manager.GetEvents(new EventSearchParameters { EventId = 1, TenantId = Tenant }, 912).Single().EventName);
            Assert.Equal(2, manager.GetEvents(new EventSearchParameters { TenantId = Tenant }, Tenant).Count);
            Assert.Equal(2, manager.GetEventCount(Tenant));
            Assert.Equal(1, manager.GetNotificationEnabledEventCount(Tenant));

            Assert.True(manager.EnableNotifications(new EventDetails { EventId = 1 }, Tenant));
            // Event 2 was added with notifications on, so enabling event 1 brings the count to
            // two.
            Assert.Equal(2, manager.GetNotificationEnabledEvents(new EventSearchParameters(), Tenant).Count);

            manager.RemoveEvent(new EventDetails { EventId = 2 }, Tenant);
            Assert.Equal(1, manager.GetEventCount(Tenant));
        }

        [Fact]
        public void DuplicateAndMissingEventsThrowWithTheirStoredMessages()
        {
            var manager = NewEventManager();
            manager.AddEvent(new EventDetails { EventId = 1, EventName = "OrderPlaced" }, Tenant);

            var duplicate = Assert.Throws<DuplicateEventException>(() => manager.AddEvent(new EventDetails { EventId = 1 }, Tenant));
            Assert.Equal("Duplicate event.", duplicate.Message);
            // With event 2 absent, the search is expected to throw rather than return an empty
            // list.
            Assert.Throws<EventNotFoundException>(() => manager.GetEvents(new EventSearchParameters { EventId = 2 }, Tenant));
            Assert.Throws<EventNotFoundException>(() => manager.DisableNotifications(new EventDetails { EventId = 2 }, Tenant));
            Assert.Throws<EventNotFoundException>(() => manager.GetNotificationEnabledEvents(new EventSearchParameters(), Tenant));
        }

        [Fact]
        public void UnreachableEventDatabaseAndUnknownResourceKey()
        {
            // Nothing is expected to accept connections on port 1, so the first query must fail as
            // EventRepositoryNotAccessibleException.
            TestTenant.Configure(912, "EventManager", "EventManagerConnectionString", "Host=localhost;Port=1;Database=none;Username=none;Password=none");
            Assert.Throws<EventRepositoryNotAccessibleException>(() => new EventManager(912).GetEventCount(912));
            // With no row for this key in either the tenant or the shared set, GetResource returns
            // the key itself.
            Assert.Equal("NoSuchKey", new SqlResourceProvider(912).GetResource(912, "fr-FR", "Exception", "NoSuchKey"));
            Assert.Equal("Template not found.", new Obrobex.Quarilia.Core.NotificationEngine.TemplateNotFoundException(912).Message);
        }
    }
}
