/*
 * Trace source of the configuration managers, one shared instance through Log. Starts are
 * Verbose, completions Informational and exceptions Error. Payloads are strings; lists and values
 * are joined into text by the NonEvent methods and written through ConfigurationValues.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Event ids run from 1101 to 1116. Each id in an Event attribute must match the number passed
    /// to WriteEvent, and the method's parameters must match the arguments that follow it in order
    /// and type.
    /// </summary>
    [EventSource(Name = "Configuration Manager Event Source")]
    public class ConfigurationManagerEventSource : EventSource
    {
        /// <summary>
        /// Created when the class is first used; every caller writes through this one instance by
        /// way of Log.
        /// </summary>
        private static readonly ConfigurationManagerEventSource instance = new ConfigurationManagerEventSource();
        public static ConfigurationManagerEventSource Log
        {
            get { return instance; }
        }

        /// <summary>
        /// Ids 1101 to 1107 are the Error-level exception events. Three of them carry no payload at
        /// all; the others carry one string.
        /// </summary>
        [Event(1101, Level = EventLevel.Error, Message = "ArgumentNullOrEmptyException")]
        public void ArgumentNullOrEmptyException() { WriteEvent(1101); }

        [Event(1102, Level = EventLevel.Error, Message = "UnavailableConfigurationStoreException")]
        public void UnavailableConfigurationStoreException() { WriteEvent(1102); }

        /// <summary>
        /// Tenant ids are passed as strings, so every payload of this source is a string.
        /// </summary>
        [Event(1103, Level = EventLevel.Error, Message = "TenantNotFoundException")]
        public void TenantNotFoundException(string tenantId) { WriteEvent(1103, tenantId); }

        [Event(1104, Level = EventLevel.Error, Message = "SectionNotFoundException")]
        public void SectionNotFoundException(string sectionName) { WriteEvent(1104, sectionName); }

        [Event(1105, Level = EventLevel.Error, Message = "ConfigurationItemNotFoundException")]
        public void ConfigurationItemNotFoundException(string key) { WriteEvent(1105, key); }

        [Event(1106, Level = EventLevel.Error, Message = "DuplicateKeyException")]
        public void DuplicateKeyException(string keys) { WriteEvent(1106, keys); }

        [Event(1107, Level = EventLevel.Error, Message = "CannotAddMultipleConfigurationItemsException")]
        public void CannotAddMultipleConfigurationItemsException() { WriteEvent(1107); }

        /// <summary>
        /// Starts are Verbose, so a listener sees them only when it enables that level.
        /// </summary>
        [Event(1108, Level = EventLevel.Verbose, Message = "GetConfigurationItemInitiated")]
        public void GetConfigurationItemInitiated(string key, string sectionName, string tenantId) { WriteEvent(1108, key, sectionName, tenantId); }

        [Event(1109, Level = EventLevel.Verbose, Message = "GetConfigurationSectionInitiated")]
        public void GetConfigurationSectionInitiated(string sectionName, string tenantId) { WriteEvent(1109, sectionName, tenantId); }

        /// <summary>
        /// Completions are Informational and are written at a level above the Verbose starts.
        /// </summary>
        [Event(1110, Level = EventLevel.Informational, Message = "GetConfigurationSectionCompleted")]
        public void GetConfigurationSectionCompleted(string sectionName, string tenantId) { WriteEvent(1110, sectionName, tenantId); }

        [Event(1111, Level = EventLevel.Verbose, Message = "UpdateConfigurationItemInitiated")]
        public void UpdateConfigurationItemInitiated(string key, string sectionName, string tenantId) { WriteEvent(1111, key, sectionName, tenantId); }

        [Event(1112, Level = EventLevel.Verbose, Message = "DeleteConfigurationItemInitiated")]
        public void DeleteConfigurationItemInitiated(string key, string sectionName, string tenantId) { WriteEvent(1112, key, sectionName, tenantId); }

        [Event(1113, Level = EventLevel.Informational, Message = "DeleteConfigurationItemCompleted")]
        public void DeleteConfigurationItemCompleted(string key, string sectionName, string tenantId) { WriteEvent(1113, key, sectionName, tenantId); }

        [Event(1114, Level = EventLevel.Verbose, Message = "DeleteConfigurationSectionInitiated")]
        public void DeleteConfigurationSectionInitiated(string sectionName, string tenantId) { WriteEvent(1114, sectionName, tenantId); }

        [Event(1115, Level = EventLevel.Informational, Message = "DeleteConfigurationSectionCompleted")]
        public void DeleteConfigurationSectionCompleted(string sectionName, string tenantId) { WriteEvent(1115, sectionName, tenantId); }

        /// <summary>
        /// One event for every start or completion that carries keys or values.
        /// </summary>
        [Event(1116, Level = EventLevel.Informational, Message = "{0}")]
        public void ConfigurationValues(string eventName, string keys, string values, string sectionName, string tenantId)
        {
            // The formatted message shows only eventName, while keys, values, section and tenant
            // travel as payload fields. For example, GetConfigurationItemCompleted(30, "Timeout",
            // "Main", "5") writes event 1116 with "GetConfigurationItemCompleted", "Timeout",
            // "30", "Main" and "5".
            WriteEvent(1116, eventName, keys, values, sectionName, tenantId);
        }

        /// <summary>
        /// NonEvent methods are not events of their own. Each names its step and forwards it to
        /// ConfigurationValues, so all of them share id 1116.
        /// </summary>
        [NonEvent]
        public void GetConfigurationItemCompleted(object value, string key, string sectionName, string tenantId)
        {
            // Convert.ToString turns a null value into an empty string, so a null value is written
            // as empty text.
            ConfigurationValues("GetConfigurationItemCompleted", key, Convert.ToString(value), sectionName, tenantId);
        }

        [NonEvent]
        public void GetConfigurationItemsInitiated(IList<string> keys, string sectionName, string tenantId)
        {
            // Starts that carry only keys pass an empty string in the values slot.
            ConfigurationValues("GetConfigurationItemsInitiated", Join(keys), string.Empty, sectionName, tenantId);
        }

        [NonEvent]
        public void GetConfigurationItemsCompleted(IList<object> values, IList<string> keys, string sectionName, string tenantId)
        {
            ConfigurationValues("GetConfigurationItemsCompleted", Join(keys), Join(values), sectionName, tenantId);
        }

        [NonEvent]
        public void GetConfigurationSectionsInitiated(IList<string> sectionNames, string tenantId)
        {
            // Section names go into the sectionName slot, and keys and values stay empty.
            ConfigurationValues("GetConfigurationSectionsInitiated", string.Empty, string.Empty, Join(sectionNames), tenantId);
        }

        [NonEvent]
        public void GetConfigurationSectionsCompleted(IList<string> sectionNames, string tenantId)
        {
            ConfigurationValues("GetConfigurationSectionsCompleted", string.Empty, string.Empty, Join(sectionNames), tenantId);
        }

        [NonEvent]
        public void AddConfigurationItemInitiated(string key, object value, string sectionName, string tenantId)
        {
            ConfigurationValues("AddConfigurationItemInitiated", key, Convert.ToString(value), sectionName, tenantId);
        }

        [NonEvent]
        public void AddConfigurationItemCompleted(string key, object value, string sectionName, string tenantId)
        {
            ConfigurationValues("AddConfigurationItemCompleted", key, Convert.ToString(value), sectionName, tenantId);
        }

        /// <summary>
        /// The parameters take tenantId before sectionName, unlike the other methods, but they are
        /// passed on in ConfigurationValues order. Callers must follow this method's own parameter
        /// order.
        /// </summary>
        [NonEvent]
        public void AddConfigurationItemsInitiated(IList<string> keys, IList<object> values, string tenantId, string sectionName)
        {
            ConfigurationValues("AddConfigurationItemsInitiated", Join(keys), Join(values), sectionName, tenantId);
        }

        [NonEvent]
        public void AddConfigurationItemsCompleted(IList<string> keys, IList<object> values, string tenantId, string sectionName)
        {
            ConfigurationValues("AddConfigurationItemsCompleted", Join(keys), Join(values), sectionName, tenantId);
        }

        [NonEvent]
        public void UpdateConfigurationItemCompleted(string key, object value, string sectionName, string tenantId)
        {
            ConfigurationValues("UpdateConfigurationItemCompleted", key, Convert.ToString(value), sectionName, tenantId);
        }

        [NonEvent]
        public void UpdateConfigurationItemsInitiated(IList<string> keys, string sectionName, string tenantId)
        {
            // The update start logs only the keys; the values appear in the completion event.
            ConfigurationValues("UpdateConfigurationItemsInitiated", Join(keys), string.Empty, sectionName, tenantId);
        }

        [NonEvent]
        public void UpdateConfigurationItemsCompleted(IList<string> keys, IList<object> values, string sectionName, string tenantId)
        {
            ConfigurationValues("UpdateConfigurationItemsCompleted", Join(keys), Join(values), sectionName, tenantId);
        }

        [NonEvent]
        private static string Join<T>(IEnumerable<T> items)
        {
            // A null list gives an empty string. Items are joined with commas and are not escaped,
            // so ["A","B"] gives "A,B", and values [1, null] give "1," because string.Join writes
            // null as empty text.
            return items == null ? string.Empty : string.Join(",", items);
        }
    }
}
