/*
 * Builds a Unity container that maps IHeartbeatRepository to SqlHeartbeatRepository for one tenant
 * and answers type lookups from it. RegisterObject must run before Resolve, since Resolve returns
 * null for any type the container does not yet know.
 */
using Microsoft.Practices.Unity;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using System;

namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    public class DependencyResolver
    {
        private UnityContainer unity = new UnityContainer();
        private SqlConfigurationManager configManager;
        private long tenantId;

        public DependencyResolver(long tenantId)
        {
            configManager = new SqlConfigurationManager();
            this.tenantId = tenantId;
        }

        public void RegisterObject()
        {
            string currentSource = Convert.ToString(configManager.GetConfigurationItem(ModelConstant.CURRENTSOURCE, tenantId, ModelConstant.APPLICATIONTYPE));
            // HierarchicalLifetimeManager keeps one repository per container, so repeated resolves
            // here share a single instance built with this tenant id.
            unity.RegisterType<IHeartbeatRepository, SqlHeartbeatRepository>(new HierarchicalLifetimeManager(), new InjectionConstructor(tenantId));
        }

        public object Resolve(Type serviceType)
        {
            if (unity.IsRegistered(serviceType))
            {
                return unity.Resolve(serviceType);
            }
            return null;

        }
    }
}
