/*
 * Represents one named section within a tenant. Its required Name attribute is its key in the
 * parent collection, and the Add entries sit directly inside it through the unnamed default
 * collection.
 */
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Represents a custom config file's section element
    /// </summary>
    public class ConfigurationSectionElement : ConfigurationElement
    {
        const string NAME = "Name";
        [ConfigurationProperty(NAME, IsRequired = true)]
        public string SectionName
        {
            get { return (string)base[NAME]; }
        }
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ConfigurationItemElementCollection Elements
        {
            get
            {
                return (ConfigurationItemElementCollection)base[""];
            }
        }
    }
}
