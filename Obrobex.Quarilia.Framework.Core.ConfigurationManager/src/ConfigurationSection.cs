/*
 * A tenant's named section with the items to add or update in it, as the add and update methods
 * of the configuration managers take it.
 */
using System.Collections.Generic;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Section of configuration items of one tenant
    /// </summary>
    public class ConfigurationSection
    {
        public ConfigurationSection()
        {
            ConfigurationItems = new List<ConfigurationItem>();
        }

        public string Name { get; set; }

        public long TenantId { get; set; }

        public IList<ConfigurationItem> ConfigurationItems { get; set; }
    }

    /// <summary>
    /// One key and its value; the value is stored as its ToString() text
    /// </summary>
    public class ConfigurationItem
    {
        public string Key { get; set; }

        public object Value { get; set; }
    }
}
