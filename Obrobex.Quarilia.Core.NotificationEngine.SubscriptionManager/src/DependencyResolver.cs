/*
 * Wraps a Unity container that maps ISubscriptionRepository to SqlSubscriptionRepository for one
 * tenant. RegisterObject must run before Resolve; until then, Resolve returns null for every type
 * instead of letting Unity build it.
 */
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using Microsoft.Practices.Unity;
using System;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class DependencyResolver
    {
        UnityContainer unity = new UnityContainer();
        SqlConfigurationManager configManager;
        long tenantId;

        public DependencyResolver(long tenantId)
        {
            configManager = new SqlConfigurationManager();
            this.tenantId = tenantId;
        }

        public void RegisterObject()
        {
            // InjectionConstructor(tenantId) picks the repository constructor that takes one long.
            // HierarchicalLifetimeManager makes repeated resolves from this container return one
            // shared instance.
            unity.RegisterType<ISubscriptionRepository, SqlSubscriptionRepository>(new HierarchicalLifetimeManager(), new InjectionConstructor(tenantId));
        }

        public object Resolve(Type serviceType)
        {
            if (unity.IsRegistered(serviceType))
                return unity.Resolve(serviceType);
            else
                return null;
        }
    }
}
