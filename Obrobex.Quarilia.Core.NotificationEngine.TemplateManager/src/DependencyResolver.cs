/*
 * Wraps a per-instance Unity container that, once RegisterObject has run, builds a
 * SqlTemplateRepository for ITemplateRepository using the tenant ID passed to the constructor.
 */
using System;
using Microsoft.Practices.Unity;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
 
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class DependencyResolver 
    {
         SqlConfigurationManager configManager;
         long tenantId;
         UnityContainer unity = new UnityContainer();

        public DependencyResolver(long tenantId)
        {
                    configManager = new SqlConfigurationManager();
                    this.tenantId = tenantId;
        } 
        

        public void RegisterObject()        
        {
            // HierarchicalLifetimeManager keeps one repository per container, so repeated Resolve
            // calls return the same instance.
            unity.RegisterType<ITemplateRepository, SqlTemplateRepository>(new HierarchicalLifetimeManager(),  new InjectionConstructor(this.tenantId));
        }

        public Object Resolve(Type serviceType)
        {
            // Returns null instead of throwing for unregistered types, including
            // ITemplateRepository before RegisterObject has run.
            if (unity.IsRegistered(serviceType))
            {
                return unity.Resolve(serviceType);
            }
            else
            {
                return null;
            }
           
        }
    }
}
