/*
 * Exceptions of the configuration managers. Each message is read from the part's resources, as
 * UnavailableConfigurationValueStoreException reads its own.
 */
using System;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// None of these exceptions carries data of its own. Message ignores any text given to the base
    /// class and looks up the resource string each time it is read, using ResourceManager's lookup
    /// in the current UI culture.
    /// </summary>
    [Serializable]
    public class ArgumentNullOrEmptyException : Exception
    {
        public override string Message
        {
            get { return Utility.GetResourceManager().GetString("ArgumentNullOrEmptyString"); }
        }
    }

    [Serializable]
    public class TenantNotFoundException : Exception
    {
        public override string Message
        {
            get { return Utility.GetResourceManager().GetString("TenantNotFoundString"); }
        }
    }

    [Serializable]
    public class SectionNotFoundException : Exception
    {
        public override string Message
        {
            get { return Utility.GetResourceManager().GetString("SectionNotFoundString"); }
        }
    }

    [Serializable]
    public class ConfigurationItemNotFoundException : Exception
    {
        public override string Message
        {
            // The resource key here is KeyNotFoundString, not a name built from the class name.
            get { return Utility.GetResourceManager().GetString("KeyNotFoundString"); }
        }
    }

    [Serializable]
    public class DuplicateKeyException : Exception
    {
        public override string Message
        {
            get { return Utility.GetResourceManager().GetString("DuplicateKeyExceptionString"); }
        }
    }

    [Serializable]
    public class CannotAddMultipleConfigurationItemsException : Exception
    {
        public override string Message
        {
            // Unlike the other keys in this file, this resource key ends in ExceptionLog.
            get { return Utility.GetResourceManager().GetString("CannotAddMultipleConfigurationItemsExceptionLog"); }
        }
    }
}
