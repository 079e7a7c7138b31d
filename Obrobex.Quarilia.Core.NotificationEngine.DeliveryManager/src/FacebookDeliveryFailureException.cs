/*
 * Exception with no fields and a parameterless constructor. Its Message stays the base Exception
 * default.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class FacebookDeliveryFailureException : Exception
    {
        public FacebookDeliveryFailureException()
        {
            
        }
      
    }
}
