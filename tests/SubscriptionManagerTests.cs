using System;
using System.Collections.Generic;
using System.Linq;
using Obrobex.Quarilia.Core.EventManager;
using Obrobex.Quarilia.Core.NotificationEngine;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;
using Obrobex.Quarilia.Core.NotificationEngine.SubscriptionManager;
using Xunit;

namespace Backend.Tests
{
    public class SubscriptionManagerTests
    {
        private const long Tenant = 941;

        private static Subscription Subscriber(long userId, string name, DeliveryMode mode, string email, params string[] mobiles)
        {
            return new Subscription { EventID = 41, EventName = "OrderShipped", UserID = userId, UserName = name, DeliveryMethod = mode,
                EmailAddress = new List<string> { email }, MobileNumber = mobiles.ToList() };
        }

        private static SubscriptionManager NewSubscriptionManager(params Subscription[] stale)
        {
            TestTenant.Configure(Tenant, "NotificationEngine", "NotificationEngineConnectionString", TestTenant.Database);
            TestTenant.Configure(Tenant, "EventManager", "EventManagerConnectionString", TestTenant.Database);
            var events = new EventManager(Tenant);
            try { events.RemoveEvent(new EventDetails { EventId = 41 }, Tenant); }
            catch (EventNotFoundException) { }
            events.AddEvent(new EventDetails { EventId = 41, EventName = "OrderShipped", NotificationEnabled = true }, Tenant);

            var manager = new SubscriptionManager(Tenant);
            foreach (var subscription in stale)
            {
                try { manager.RemoveSubscription(subscription); }
                catch (InvalidOperationException) { }
            }
            return manager;
        }

        private static EventContext Shipped(string userIdentifier = null)
        {
            return new EventContext { EventId = 41, TenantId = Tenant, UserIdentifier = userIdentifier };
        }

        [Fact]
        public void SubscriptionsAreAddedRetrievedSwitchedChangedAndCancelled()
        {
            var sms = Subscriber(1, "ann", DeliveryMode.SMS, "ann@example.com", "111", "222");
            var mail = Subscriber(2, "bob", DeliveryMode.Email, "bob@example.com");
            var manager = NewSubscriptionManager(sms, mail, Subscriber(2, "bob", DeliveryMode.DynamicEmail, "bob@example.com"));

            Assert.True(manager.AddSubscription(sms));
            Assert.True(manager.AddSubscription(mail));
            var all = manager.RetrieveSubscriptions(Shipped());
            Assert.Equal(new[] { "111", "222" }, all.Single(s => s.DeliveryMethod == DeliveryMode.SMS).MobileNumber);
            Assert.Equal(new[] { "bob@example.com" }, all.Single(s => s.DeliveryMethod == DeliveryMode.Email).EmailAddress);
            Assert.Equal("bob", manager.RetrieveSubscription(Shipped("bob@example.com")).Single().UserName);

            Assert.True(manager.DeactivateSubscriptions(new List<EventContext> { Shipped("2") }));
            Assert.Equal("ann", manager.RetrieveSubscriptions(Shipped()).Single().UserName);
            Assert.True(manager.ActivateSubscriptions(new List<EventContext> { Shipped("2") }));
            Assert.Equal(2, manager.RetrieveSubscriptions(Shipped()).Count);

            mail.DeliveryMethod = DeliveryMode.DynamicEmail;
            Assert.True(manager.UpdateSubscription(mail));
            Assert.True(manager.CancelSubscription(sms));
            var left = manager.RetrieveSubscriptions(Shipped()).Single();
            Assert.Equal(DeliveryMode.DynamicEmail, left.DeliveryMethod);

            manager.RemoveSubscription(mail);
            Assert.Null(manager.RetrieveSubscriptions(Shipped()));
        }

        [Fact]
        public void SubscriptionCancelledAndAddedAgainIsUpdatedAndCancelledAgain()
        {
            var eve = Subscriber(5, "eve", DeliveryMode.SMS, "eve@example.com", "555");
            var manager = NewSubscriptionManager(eve);

            Assert.True(manager.AddSubscription(eve));
            Assert.True(manager.CancelSubscription(eve));
            Assert.True(manager.AddSubscription(eve));
            eve.MobileNumber = new List<string> { "556" };
            Assert.True(manager.UpdateSubscription(eve));
            Assert.Equal(new[] { "556" }, manager.RetrieveSubscriptions(Shipped()).Single(s => s.UserID == 5).MobileNumber);
            Assert.True(manager.CancelSubscription(eve));
        }

        [Fact]
        public void InvalidDuplicateAndUnknownSubscriptionsAreRefused()
        {
            var ann = Subscriber(1, "ann", DeliveryMode.SMS, "ann@example.com", "111");
            var manager = NewSubscriptionManager(ann);
            Assert.Throws<InvalidSubscriptionException>(() => manager.AddSubscription(Subscriber(3, "", DeliveryMode.SMS, "c@example.com")));
            // The template manager holds an exception of the same name, so the type is told by its assembly.
            var mode = Assert.ThrowsAny<Exception>(() => manager.AddSubscription(Subscriber(3, "cy", DeliveryMode.AlertEmail, "c@example.com")));
            Assert.Equal(typeof(Subscription).Assembly, mode.GetType().Assembly);
            Assert.Equal("InvalidDeliveryModeException", mode.GetType().Name);
            Assert.Throws<InvalidEmailAddressException>(() => manager.AddSubscription(Subscriber(3, "cy", DeliveryMode.SMS, "not an address")));
            Assert.Throws<SubscriptionNotFoundException>(() => manager.CancelSubscription(ann));

            Assert.True(manager.AddSubscription(ann));
            Assert.Throws<DuplicateSubscriptionException>(() => manager.AddSubscription(ann));
            Assert.Throws<InvalidTenantException>(() => manager.RetrieveSubscriptions(new EventContext { EventId = 41 }));
            Assert.Throws<InvalidTenantException>(() => manager.DeactivateSubscriptions(new List<EventContext> { new EventContext() }));
        }
    }
}
