/*
 * Exception with no fields and a parameterless constructor only, so its Message is the base
 * Exception default text.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class TwitterAPIFailureException : Exception
    {
        public TwitterAPIFailureException()
        {
            
        }
        
    }
}
