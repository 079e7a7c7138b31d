/*
 * Exception with no state and only a parameterless constructor. Message therefore stays the base
 * Exception default text.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System;
    using Obrobex.Quarilia.Framework.Core.ResourceManager;
    using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

    [Serializable]
    public class TwitterDeliveryFailureException : Exception
    {
        public TwitterDeliveryFailureException()
        {
           
        }
        
    }
}
