/*
 * Exception with no fields and only a parameterless constructor, so its Message is the base
 * Exception default text, not a localized one.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
   

    [Serializable]
    public class FacebookAPIFailureException : Exception
    {
        public FacebookAPIFailureException()
        {
           
        }
        
    }
}
