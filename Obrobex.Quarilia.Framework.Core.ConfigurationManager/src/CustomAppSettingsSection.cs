/*
 * Root of the settings tree, registered under the name customAppSettings, whose unnamed default
 * collection holds the tenants. Get asks System.Configuration for the section, which returns null
 * when the loaded config has no such section.
 */
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    public class CustomAppSettingsSection : System.Configuration.ConfigurationSection
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public TenantCollection Elements
        {
            get
            {
                return (TenantCollection)base[""];
            }
        }
        public static CustomAppSettingsSection Get()
        {
            return (CustomAppSettingsSection)System.Configuration.ConfigurationManager.GetSection("customAppSettings");
        }
    }
}
