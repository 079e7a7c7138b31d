/*
 * Gathers the tenants under customAppSettings. Each tenant is written as a child element named
 * Tenants and becomes a Tenant keyed by its numeric id. The readers walk this collection from the
 * top and compare ids themselves instead of looking tenants up by key.
 */
using System;
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Represents a collection of tenant config
    /// </summary>
    public class TenantCollection : ConfigurationElementCollection
    {
        const string ELEMENTNAME = "Tenants";
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }
        protected override String ElementName
        {
            get { return ELEMENTNAME; }
        }
        protected override ConfigurationElement CreateNewElement()
        {
            return new Tenant();
        }
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((Tenant)element).TenantId;
        }
    }
}
