/*
 * Represents one tenant by a required Id attribute, read as a long so that a non-numeric value is
 * rejected by the configuration system, and holds that tenant's Section elements directly inside
 * it.
 */
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Represents a tenant config
    /// </summary>
    public class Tenant : ConfigurationElement
    {
        const string ID = "Id";
        [ConfigurationProperty(ID, IsRequired = true)]
        public long TenantId
        {
            get { return (long)base[ID]; }
        }
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ConfigurationSectionElementCollection Elements
        {
            get
            {
                return (ConfigurationSectionElementCollection)base[""];
            }
        }
    }
}
