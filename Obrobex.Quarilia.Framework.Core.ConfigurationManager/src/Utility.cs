/*
 * Builds a ResourceManager over the configuration message table, so code outside the internal
 * Resource class can look up those strings.
 */
using Obrobex.Quarilia.Framework.Core.ConfigurationManager.Resources;
using System.Resources;
using System.Reflection;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Configuration manager utility class
    /// </summary>
    public class Utility
    {
       /// <summary>
       /// Utility method for resource binding
       /// </summary>
       /// <returns>Resource manager for the platform</returns>
        public static ResourceManager GetResourceManager()
        {
            // Each call creates a new manager rather than reusing Resource's cached one; the
            // type's full name matches that cached manager's base name.
            return new ResourceManager(typeof(Resource).FullName, Assembly.GetExecutingAssembly());
        }
    }
}
