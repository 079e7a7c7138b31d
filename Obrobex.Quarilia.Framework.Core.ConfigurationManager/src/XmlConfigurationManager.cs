/*
 * Answers reads of tenant settings by walking the customAppSettings tree of tenants, then named
 * sections, then key and value entries. Each read method logs the request through
 * ConfigurationManagerEventSource, validates its arguments and checks for an app or web config
 * file on disk, and only after that loads the section. Each custom exception is logged just before
 * it is thrown. Tenant ids are compared as numbers, and section names and keys by case-sensitive
 * ordinal string equality. The catch blocks rethrow unchanged, so callers see the original
 * exception and stack trace.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    public class XmlConfigurationManager : IConfigurationManager
    {
        /// <summary>
        /// Walks the tenants until the key is found and returns that entry's Value string. Only key
        /// is validated, so a null sectionName simply matches no section.
        /// </summary>
        public object GetConfigurationItem(string key, long tenantId, string sectionName)
        {
            object value = null;
            try
            {
                ConfigurationManagerEventSource.Log.GetConfigurationItemInitiated(key, sectionName, tenantId.ToString());
                if (String.IsNullOrEmpty(key))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }
                // The tenant and section flags start true and are set false by each tenant or
                // section that does not match, so each one reflects the last element examined.
                // keyfoundinner lets the outer loops stop once the value is in hand.
                bool sectionfound = true;
                bool tenantfound = true;
                bool keyfound = false;
                bool keyfoundinner = false;
                if (IsConfigFilePresent())
                {
                    CustomAppSettingsSection section = CustomAppSettingsSection.Get();
                    foreach (Tenant tenant in section.Elements)
                    {
                        if (keyfoundinner)
                            break;
                        if (tenant != null && tenant.TenantId == tenantId)
                        {
                            tenantfound = true;
                            foreach (ConfigurationSectionElement sectionelement in tenant.Elements)
                            {
                                if (sectionelement != null && sectionelement.SectionName == sectionName)
                                {
                                    sectionfound = true;
                                    foreach (ConfigurationItemElement valueelement in sectionelement.Elements)
                                    {
                                        if (valueelement != null)
                                        {
                                            if (valueelement.Key == key)
                                            {
                                                keyfound = true;
                                                value = valueelement.Value;
                                                keyfoundinner = true;
                                                break;
                                            }
                                        }
                                    }
                                    // The item loop's break only leaves that loop. This break
                                    // leaves the section loop, and the check at the top of the
                                    // tenant loop then ends the walk.
                                    if (keyfoundinner)
                                        break;
                                }
                                else
                                    sectionfound = false;
                            }
                        }
                        else
                            tenantfound = false;
                    }
                }
                else
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }
                if (!keyfound)
                {
                    ConfigurationManagerEventSource.Log.ConfigurationItemNotFoundException(key);
                    throw new ConfigurationItemNotFoundException();
                }
                if (!tenantfound)
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }
                if (!sectionfound)
                {
                    ConfigurationManagerEventSource.Log.SectionNotFoundException(sectionName);
                    throw new SectionNotFoundException();
                }
                return value;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Copies every entry of the tenant's first matching section into a dictionary, then
        /// returns the values in the order the keys were given.
        /// </summary>
        public IList<object> GetConfigurationItems(IList<string> keys, long tenantId, string sectionName)
        {
            try
            {
                IList<Object> configurationitemvalues;
                ConfigurationManagerEventSource.Log.GetConfigurationItemsInitiated(keys, sectionName, tenantId.ToString());
                // An empty keys list passes this check and, once the tenant and section are found,
                // yields an empty result.
                if ((keys == null) || (String.IsNullOrEmpty(sectionName))
                    || (keys != null && keys.Any(k => String.IsNullOrEmpty(k))))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }
                configurationitemvalues = new List<object>();
                IDictionary<string, object> keyValueElements = new Dictionary<string, object>();
                //Getting the result set from config file
                bool sectionfound = true;
                bool tenantfound = true;
                bool sectionread = false;
                if (IsConfigFilePresent())
                {
                    CustomAppSettingsSection section = CustomAppSettingsSection.Get();
                    foreach (Tenant tenant in section.Elements)
                    {
                        if (sectionread)
                            break;
                        if (tenant != null && tenant.TenantId == tenantId)
                        {
                            tenantfound = true;
                            foreach (ConfigurationSectionElement sectionelement in tenant.Elements)
                            {
                                if (sectionelement != null && sectionelement.SectionName == sectionName)
                                {
                                    sectionfound = true;
                                    foreach (ConfigurationItemElement valueelement in sectionelement.Elements)
                                    {
                                        // Dictionary.Add throws ArgumentException if the same Key
                                        // comes up twice in the section.
                                        keyValueElements.Add(valueelement.Key, valueelement.Value);
                                    }
                                    sectionread = true;
                                    break;
                                }
                                // This line is reached only for a section that does not match,
                                // because a match breaks out above.
                                sectionfound = false;
                            }
                        }
                        else
                            tenantfound = false;
                    }
                    if (!tenantfound)
                    {
                        ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                        throw new TenantNotFoundException();
                    }
                    if (!sectionfound)
                    {
                        ConfigurationManagerEventSource.Log.SectionNotFoundException(sectionName);
                        throw new SectionNotFoundException();
                    }
                    // Intersect yields distinct names, so for distinct keys the count equals
                    // keys.Count exactly when every requested key is present. For example, entries
                    // A=1 and B=2 with keys [B, A] give 2 == 2 and return ["2", "1"].
                    if (keyValueElements.Keys.ToList().Intersect(keys).Count() == keys.Count)
                    {
                        configurationitemvalues = keys.Select(c => keyValueElements[c]).ToList();
                    }
                    else
                    {
                        // With keys [A, C] against entries A and B, only C is joined into the log
                        // message before the exception is thrown.
                        IList<string> configurationitemnotfound = keys.Where(keylist => !keyValueElements.Keys.Any(c => c.Equals(keylist))).ToList();
                        ConfigurationManagerEventSource.Log.ConfigurationItemNotFoundException(String.Join(",", configurationitemnotfound));
                        throw new ConfigurationItemNotFoundException();
                    }
                    ConfigurationManagerEventSource.Log.GetConfigurationItemsCompleted(configurationitemvalues, keys, sectionName, tenantId.ToString());
                    return configurationitemvalues;
                }
                else
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the entries of the named section for the first tenant whose id matches, as a new
        /// dictionary from Key to Value string. The break after the section loop means later
        /// tenants with the same id are never examined.
        /// </summary>
        public IDictionary<string, object> GetConfigurationSection(string sectionName, long tenantId)
        {
            try
            {
                ConfigurationManagerEventSource.Log.GetConfigurationSectionInitiated(sectionName, tenantId.ToString());
                if (String.IsNullOrEmpty(sectionName))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }
                IDictionary<string, object> configurationvalues = new Dictionary<string, object>();
                bool sectionfound = true;
                bool tenantfound = true;
                bool completed = false;
                if (IsConfigFilePresent())
                {
                    CustomAppSettingsSection section = CustomAppSettingsSection.Get();
                    foreach (Tenant tenant in section.Elements)
                    {
                        if (completed)
                        {
                            break;
                        }
                        if (tenant != null && tenant.TenantId == tenantId)
                        {
                            tenantfound = true;
                            foreach (ConfigurationSectionElement sectionelement in tenant.Elements)
                            {
                                // Only the first section with this name is copied. The break below
                                // leaves the section loop as soon as its entries are in the
                                // dictionary.
                                if (sectionelement != null && sectionelement.SectionName == sectionName)
                                {
                                    sectionfound = true;
                                    foreach (ConfigurationItemElement valueelement in sectionelement.Elements)
                                    {
                                        configurationvalues.Add(valueelement.Key, valueelement.Value);
                                    }
                                    completed = true;
                                    break;
                                }
                                else
                                    sectionfound = false;
                            }
                            break;
                        }
                        else
                            tenantfound = false;
                    }
                    // Here the tenant is checked before the section, the reverse of the order in
                    // GetConfigurationSections.
                    if (!tenantfound)
                    {
                        ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                        throw new TenantNotFoundException();
                    }
                    if (!sectionfound)
                    {
                        ConfigurationManagerEventSource.Log.SectionNotFoundException(sectionName);
                        throw new SectionNotFoundException();
                    }
                    ConfigurationManagerEventSource.Log.GetConfigurationSectionCompleted(sectionName, tenantId.ToString());
                    return configurationvalues;
                }
                else
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Builds a dictionary from section name to that section's entries for the tenant whose id
        /// matches. It does this by repeatedly restarting the enumeration of the tenant's sections
        /// inside a do-while loop, copying one section per pass.
        /// </summary>
        public IDictionary<string, IDictionary<string, object>> GetConfigurationSections(IList<string> sectionNames, long tenantId)
        {
            IDictionary<string, IDictionary<string, object>> configurationsectionvalues;
            try
            {
                IList<string> tenantsectionnames;
                ConfigurationManagerEventSource.Log.GetConfigurationSectionsInitiated(sectionNames, tenantId.ToString());
                if ((sectionNames == null) || (sectionNames.Any(c => String.IsNullOrEmpty(c))))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }
                configurationsectionvalues = new Dictionary<string, IDictionary<string, object>>();
                tenantsectionnames = new List<string>();
                bool sectionfound = true;
                bool tenantfound = true;
                bool completed = false;
                if (IsConfigFilePresent())
                {
                    CustomAppSettingsSection section = CustomAppSettingsSection.Get();
                    foreach (Tenant tenant in section.Elements)
                    {
                        if (completed)
                        {
                            break;
                        }
                        if (tenant != null && tenant.TenantId == tenantId)
                        {
                            tenantfound = true;
                            // sectionadded drives the do-while. It is set after a section's
                            // entries are copied, which restarts the enumeration, and cleared once
                            // as many sections have been copied as were requested.
                            bool sectionadded = false;
                            do
                            {
                                foreach (ConfigurationSectionElement sectionelement in tenant.Elements)
                                {
                                    // On the first pass only, the names of all the tenant's
                                    // sections are collected in document order. continue skips
                                    // the checks below until the last one is in the list.
                                    if (tenantsectionnames.Count < tenant.Elements.Count && !sectionadded)
                                    {
                                        tenantsectionnames.Add(sectionelement.SectionName);
                                        if ((tenant.Elements.Count - tenantsectionnames.Count) >= 1)
                                            continue;
                                    }
                                    // Compares the collected names with the requested ones. For
                                    // distinct requested names, this check fails unless all of
                                    // them are among the tenant's sections.
                                    if (tenantsectionnames.Intersect(sectionNames).Count() != sectionNames.Count)
                                    {
                                        sectionfound = false;
                                        completed = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Each pass copies the first requested section not copied
                                        // yet. For example, with requested [B, A] and tenant
                                        // sections A, B and C: the first pass copies A, the second
                                        // B, and the third finds two results and sets completed.
                                        if (configurationsectionvalues.Count < sectionNames.Count)
                                        {
                                            ConfigurationSectionElement requested = tenant.Elements.Cast<ConfigurationSectionElement>().First(element => sectionNames.Contains(element.SectionName) && !configurationsectionvalues.ContainsKey(element.SectionName));
                                            IDictionary<string, object> configurationvalues = new Dictionary<string, object>();
                                            foreach (ConfigurationItemElement valueelement in requested.Elements)
                                            {
                                                configurationvalues.Add(valueelement.Key, valueelement.Value);
                                            }
                                            configurationsectionvalues.Add(requested.SectionName, configurationvalues);
                                            sectionadded = true;
                                            break;
                                        }
                                        else
                                        {
                                            sectionadded = false;
                                            completed = true;
                                            break;//break when required sections has been found
                                        }
                                    }
                                }
                            } while (sectionadded);
                        }
                        else
                            tenantfound = false;
                    }
                    // Here the section is checked before the tenant. When no tenant matched,
                    // sectionfound keeps its initial value of true, so the tenant check below
                    // reports it.
                    if (!sectionfound)
                    {
                        // Lists the requested names that are absent from the collected names, for
                        // the log message.
                        IList<string> sectionsNotFound = sectionNames.Where(sections => !tenantsectionnames.Any(c => c.Equals(sections))).ToList();
                        ConfigurationManagerEventSource.Log.SectionNotFoundException(String.Join(",", sectionsNotFound));
                        throw new SectionNotFoundException();
                    }
                    if (!tenantfound)
                    {
                        ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                        throw new TenantNotFoundException();
                    }
                    ConfigurationManagerEventSource.Log.GetConfigurationSectionsCompleted(sectionNames, tenantId.ToString());
                    return configurationsectionvalues;
                }
                else
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Each of these six add, update and delete methods throws NotSupportedException before
        /// looking at its argument, so a null argument never produces a different error.
        /// </summary>
        public bool AddConfigurationItem(ConfigurationSection configurationValues)
        {
            throw new NotSupportedException();
        }
        public bool AddConfigurationItems(ConfigurationSection configurationValues)
        {
            throw new NotSupportedException();
        }
        public bool UpdateConfigurationItem(ConfigurationSection configurationValues)
        {
            throw new NotSupportedException();
        }
        public bool UpdateConfigurationItems(ConfigurationSection configurationValues)
        {
            throw new NotSupportedException();
        }
        public bool DeleteConfigurationItem(string key, long tenantId, string sectionName)
        {
            throw new NotSupportedException();
        }
        public bool DeleteConfigurationSection(string sectionName, long tenantId)
        {
            throw new NotSupportedException();
        }
        #region Private Methods
        /// <summary>
        /// Each public read calls this check, so every lookup rescans the directory tree. Presence
        /// is judged by file name alone, and file contents are not read here.
        /// </summary>
        private static Boolean IsConfigFilePresent()
        {
            try
            {
                // The search starts two levels above the current directory. For example, a current
                // directory ending in Proj\bin\Debug searches Proj and every folder below it.
                string directory = System.IO.Directory.GetParent(Directory.GetCurrentDirectory()).Parent.FullName;
                string[] files = Directory.GetFiles(directory, "*.config", SearchOption.AllDirectories);
                // The Where filter keeps only names whose extension is exactly .config, and Select
                // strips the extension so the names can be compared with app and web.
                var fileNames = files.Where(fn => Path.GetExtension(fn) == ".config")
                           .Select(fn => Path.GetFileNameWithoutExtension(fn));
                var appConfigName = "app";
                var webConfigName = "web";
                // Names are compared case-insensitively under the current culture, so App.config
                // or WEB.config also counts as present.
                if (!String.IsNullOrEmpty(fileNames.FirstOrDefault(element => element.Equals(appConfigName, StringComparison.CurrentCultureIgnoreCase))) || !String.IsNullOrEmpty(fileNames.FirstOrDefault(element => element.Equals(webConfigName, StringComparison.CurrentCultureIgnoreCase))))
                    return true;
                else
                    return false;
            }
            catch
            {
                // When the directory walk fails, for example on a current directory too close to
                // the drive root to have a grandparent or on denied access, the answer is whether
                // the application's own configuration file, which the sections are read from, exists.
                return File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            }
        }
        #endregion
    }
}
