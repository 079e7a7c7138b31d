/*
 * Builds a private Unity container that maps IEventRepository to SQLEventRepository, constructed
 * with the tenant id. RegisterObject has to run before Resolve, because Resolve returns null for
 * any type not registered in that container.
 */
using System;
using Microsoft.Practices.Unity;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using Obrobex.Quarilia.Core.EventManager.Repository;

namespace Obrobex.Quarilia.Core.EventManager
{
    public class DependencyResolver
    {
        UnityContainer unity=new UnityContainer();
        SqlConfigurationManager configManager;
        long tenantId;

        public DependencyResolver(long tenantId)
        {
            configManager = new SqlConfigurationManager();

            this.tenantId = tenantId;
            
        }
        
        public void RegisterObject()
        {
            // The hierarchical lifetime keeps one repository per container.
            unity.RegisterType<IEventRepository, SQLEventRepository>(new HierarchicalLifetimeManager(),
            new InjectionConstructor(tenantId));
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
