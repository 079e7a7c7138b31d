/*
 * The configuration store contract shared by SqlConfigurationManager and XmlConfigurationManager:
 * reads of one item, several items, one section or several sections of a tenant, and the writes.
 */
using System.Collections.Generic;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Configuration manager interface
    /// </summary>
    public interface IConfigurationManager
    {
        object GetConfigurationItem(string key, long tenantId, string sectionName);
        IList<object> GetConfigurationItems(IList<string> keys, long tenantId, string sectionName);
        IDictionary<string, object> GetConfigurationSection(string sectionName, long tenantId);
        IDictionary<string, IDictionary<string, object>> GetConfigurationSections(IList<string> sectionNames, long tenantId);
        bool AddConfigurationItem(ConfigurationSection configurationSection);
        bool AddConfigurationItems(ConfigurationSection configurationSection);
        bool UpdateConfigurationItem(ConfigurationSection configurationSection);
        bool UpdateConfigurationItems(ConfigurationSection configurationSection);
        bool DeleteConfigurationItem(string key, long tenantId, string sectionName);
        bool DeleteConfigurationSection(string sectionName, long tenantId);
    }
}
