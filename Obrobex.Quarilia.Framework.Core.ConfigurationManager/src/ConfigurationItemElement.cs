/*
 * Maps one Add element in a settings section to its Key and Value attributes. Both are required,
 * so the configuration system rejects an entry that lacks either one, and neither can be set from
 * code.
 */
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Represents the value element in the custom config file
    /// </summary>
    public class ConfigurationItemElement : ConfigurationElement
    {
        const string KEY = "Key";
        const string VALUE = "Value";
        [ConfigurationProperty(KEY, IsRequired = true)]
        public string Key
        {
            get { return (string)base[KEY]; }
        }
        [ConfigurationProperty(VALUE, IsRequired = true)]
        public string Value
        {
            get { return (string)base[VALUE]; }
        }
    }
}
