/*
 * Reads and writes configuration values held as rows of one ConfigurationStores table, each row
 * carrying a tenant id, a section name, a key and a value stored as text. Every public method
 * builds its own data context from the connection string read once in the constructor and checks
 * its input. It then calls the private presence checks IsTenantPresent, IsSectionPresent and
 * IsKeyPresent before it queries or changes rows. A tenant or a section exists only while at least
 * one row carries it, so there is no separate list of tenants or sections. Adds and updates go
 * through IsValid, whose result callers read in opposite senses: false lets an add insert, true
 * lets an update write. Most failures are logged through ConfigurationManagerEventSource before
 * the matching exception is thrown, and every catch block rethrows unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using System.Transactions;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// This class implements the configuration manager interface
    /// for SQL connectivity to get the configuration values.
    /// </summary>
    public class SqlConfigurationManager : IConfigurationManager
    {
        #region GLOBAL MEMBER

        /// <summary>
        /// Connection string to connect with the Sql database.
        /// </summary>
        private string connectionString;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructor initializes the connection string member variable
        /// to save initial availability of the configuration data source.
        /// </summary>
        public SqlConfigurationManager()
        {
            // Reads the connection string named QuariliaConfigurationManagerConnectionStringKey
            // from the application's configuration file. An entry that is missing or empty
            // becomes UnavailableConfigurationValueStoreException, so a constructed instance
            // always holds a non-empty connection string.
            try
            {
                //Private variable is initialized on constructor in order to
                //facilitate overriding of app.config value by other wrapper libraries
                this.connectionString = System.Configuration.ConfigurationManager
                                                            .ConnectionStrings
                                                            ["QuariliaConfigurationManagerConnectionStringKey"]?.ConnectionString;

                if (string.IsNullOrEmpty(this.connectionString))
                {
                    throw new UnavailableConfigurationValueStoreException();
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the caught exception with its original stack trace. The
                // same pattern closes every method here, so callers see the original exception
                // types and not a wrapper.
                throw;
            }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Method for getting the value of the required item based on the provided
        /// key(Unique Identification number), name of the section, tenant id.
        /// </summary>
        /// <param name="key">unique identification number for each key</param>
        /// <param name="tenantId">unique identification number for each tenant</param>
        /// <param name="sectionName">name of the section to which this key belongs to</param>
        /// <returns>value of the matched item</returns>
        public object GetConfigurationItem(string key,long tenantId,string sectionName)
        {
            // The checks run in a fixed order: blank arguments, then the tenant, then the key
            // within the section, and only then is the value read. For example, asking for key
            // "Timeout" in section "Mail" of tenant 7, when tenant 7 has no rows at all, raises
            // TenantNotFoundException and not ConfigurationItemNotFoundException.
            try
            {
                // The start is logged before any validation, so a call with blank arguments still
                // leaves an initiated entry followed by the argument error.
                ConfigurationManagerEventSource.Log.GetConfigurationItemInitiated(key,
                                                                                  sectionName,
                                                                                  tenantId.ToString());

                object rValue = null;
                // Whitespace-only text such as a single space passes this check and is looked up
                // as a real key or section name.
                if (key == null || sectionName == null
                    || string.IsNullOrEmpty(key) || string.IsNullOrEmpty(sectionName))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                // A tenant counts as present when it owns at least one row in any section; see
                // IsTenantPresent.
                if (!IsTenantPresent(tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }

                // The check is limited to this tenant and section, so the same key name stored
                // under another section or tenant does not count.
                if (!IsKeyPresent(key, sectionName, tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.ConfigurationItemNotFoundException(key);
                    throw new ConfigurationItemNotFoundException();
                }

                // The query has no ordering, so if several rows share tenant, section and key,
                // FirstOrDefault does not fix which of them supplies the value.
                rValue = (from store in dataContext.ConfigurationStores
                          where store.TenantId.Equals(tenantId) 
                                && store.ConfigurationSection.Equals(sectionName)
                                && store.ConfigurationKey.Equals(key)
                          select store.ConfigurationValue).FirstOrDefault();

                // The value itself is passed to the completion log entry, so settings read through
                // this method appear in the log.
                ConfigurationManagerEventSource.Log.GetConfigurationItemCompleted(rValue, key,
                                                                                  sectionName,
                                                                                  tenantId.ToString());
                // The value comes back typed as object but holds the text produced by ToString()
                // when it was stored.
                return rValue;
            }
            catch (Exception)
            {
                throw;
            }
        }
       
        /// <summary>
        /// Method for getting an ORDERED list of values corresponding to the required set of 
        /// items based on the provided set of keys(Unique Identification number), name of the section, 
        /// tenant id.
        /// </summary>
        /// <param name="keys">set of unique identification number for each key</param>
        /// <param name="tenantId">unique identification number for each tenant</param>
        /// <param name="sectionName">name of the section to which this set of keys belongs to</param>
        /// <returns>IList of values of the set of matched items</returns>
        public IList<object> GetConfigurationItems(IList<string> keys,long tenantId,string sectionName)
        {
            // Values are returned in the same order as keys, one entry per requested key, so a key
            // listed twice yields its value twice. The whole call fails on the first key that has
            // no row, and no partial list is returned. An empty keys list passes validation and,
            // once the tenant is found, returns an empty list.
            try
            {
                ConfigurationManagerEventSource.Log.GetConfigurationItemsInitiated(keys,
                                                                                   sectionName,
                                                                                   tenantId.ToString());
                // Rejects a null list, a blank section name or any blank entry in the list. For
                // keys ["A", ""] the second entry raises ArgumentNullOrEmptyException before the
                // database is touched.
                if (keys == null  || string.IsNullOrEmpty(sectionName) 
                    || ((keys != null) && keys.Any(k => string.IsNullOrEmpty(k))))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }

                IList<object> rValue = new List<object>();

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                // The tenant is confirmed before any key lookup, so a wrong tenant id yields
                // TenantNotFoundException whatever the keys and section are.
                if (!IsTenantPresent(tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }

                // All key names of this tenant's section are read into memory once, so the
                // existence test for each requested key is a list lookup and not another query.
                IList<string> keysInDatabase = (from store in dataContext.ConfigurationStores
                                            where ((store.ConfigurationSection == sectionName) && (store.TenantId == tenantId))
                                            select store.ConfigurationKey).ToList<string>();
                
                // Trace: keys ["B","A"], with rows A holding "1" and B holding "2", gives
                // ["2","1"]. With keys ["B","C"], B's value is fetched, then C is not in
                // keysInDatabase and ConfigurationItemNotFoundException is raised.
                foreach (var key in keys)
                {
                    if (keysInDatabase != null && keysInDatabase.Contains(key))
                    {
                        // Each found key still costs one query for its value, so n keys mean n+1
                        // queries after the tenant check: the key list plus one per key.
                        object result = (from store in dataContext.ConfigurationStores
                                         where store.ConfigurationKey.Equals(key)
                                               && store.ConfigurationSection == sectionName
                                               && store.TenantId == tenantId
                                         select store.ConfigurationValue).FirstOrDefault();
                        rValue.Add(result);
                    }
                    else
                    {
                        ConfigurationManagerEventSource.Log.ConfigurationItemNotFoundException(key);
                        throw new ConfigurationItemNotFoundException();
                    }
                }

                ConfigurationManagerEventSource.Log.GetConfigurationItemsCompleted(rValue,keys,
                                                                                   sectionName,
                                                                                   tenantId.ToString()); 
                return rValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method for getting the section based on the provided parameters
        /// of section name and tenant id.
        /// </summary>
        /// <param name="sectionName">name of the section</param>
        /// <param name="tenantId">unique identification number of a tenant</param>
        /// <returns>section from the data store</returns>
        public IDictionary<string,object> GetConfigurationSection(string sectionName,long tenantId)
        {
            // Returns every key and value of one section of one tenant as a dictionary keyed by
            // configuration key.
            try
            {
                ConfigurationManagerEventSource.Log.GetConfigurationSectionInitiated(sectionName,
                                                                                     tenantId.ToString());
                // A blank name is rejected before any data context is created.
                if (string.IsNullOrEmpty(sectionName))
                {
                    ConfigurationManagerEventSource.Log.SectionNotFoundException(sectionName);
                    throw new ArgumentNullOrEmptyException();
                }

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                // The tenant is checked before the section, so a missing tenant is reported as
                // such even though its section would be missing too.
                if (!IsTenantPresent(tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }

                if (!IsSectionPresent(sectionName, tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.SectionNotFoundException(sectionName);
                    throw new SectionNotFoundException();
                }

                // The query is deferred. It runs only when ToDictionary enumerates it below, after
                // the completion entry has been logged.
                var rValue = (from records in dataContext.ConfigurationStores
                              where records.TenantId == tenantId && records.ConfigurationSection.Equals(sectionName)
                              select new { cKey = records.ConfigurationKey, cValue = records.ConfigurationValue });

                ConfigurationManagerEventSource.Log.GetConfigurationSectionCompleted(sectionName,
                                                                                     tenantId.ToString());
                // ToDictionary throws ArgumentException if two rows of the section share a key, so
                // this call succeeds only while the section's keys are unique for the tenant.
                return rValue.ToDictionary(c => c.cKey, c => (object)c.cValue);

                
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method for getting the  set of sections based on the provided parameters
        /// of section names and tenant id.
        /// </summary>
        /// <param name="sectionNames">names of the set of sections</param>
        /// <param name="tenantId">unique identification number of a tenant</param>
        /// <returns>section from the data store</returns>
        public IDictionary<string,IDictionary<string, object>> GetConfigurationSections(IList<string> sectionNames , long tenantId)
        {
            // Validation runs in stages: the list is checked for blank names first, then the
            // tenant, then every requested section. Only when all sections exist is any of them
            // read, so one missing section fails the whole call without returning the others.
            try
            {
                ConfigurationManagerEventSource.Log.GetConfigurationSectionsInitiated(sectionNames,
                                                                                      tenantId.ToString());
                // An empty list is accepted and, after the tenant check, yields an empty
                // dictionary.
                if (sectionNames == null)
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }

                foreach(var section in sectionNames)
                {
                    if(string.IsNullOrEmpty(section))
                    {
                        ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                        throw new ArgumentNullOrEmptyException();
                    }
                }

                //Returned dictionary is set up here
                IDictionary<string,IDictionary<string,object>> rDictionary = new Dictionary<string,IDictionary<string,object>>();

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                if (!IsTenantPresent(tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }

                // This list holds one entry per row, so a section with five keys appears five
                // times. Only membership is tested, so the repeats do not change the outcome.
                IList<string> dbSectionNames = (from store in dataContext.ConfigurationStores
                              where store.TenantId == tenantId
                              select store.ConfigurationSection).ToList<string>();


                foreach(var section in sectionNames)
                {
                    if((dbSectionNames != null) && !dbSectionNames.Contains(section))
                    {
                        ConfigurationManagerEventSource.Log.SectionNotFoundException(section);
                        throw new SectionNotFoundException();
                    }
                }

                // Each section costs one more query. With sectionNames ["Mail","Log"] the result
                // has the keys "Mail" and "Log", each mapped to that section's key/value
                // dictionary.
                foreach (var section in sectionNames)
                {

                    var innerDictionary = (from records in dataContext.ConfigurationStores
                                              where records.TenantId == tenantId && records.ConfigurationSection.Equals(section)
                                              select new { cKey = records.ConfigurationKey, cValue = records.ConfigurationValue });

                    // Add throws ArgumentException if the same section name appears twice in
                    // sectionNames, and ToDictionary throws if a section holds a key twice.
                    rDictionary.Add(section,innerDictionary.ToDictionary(c => c.cKey, c => (object)c.cValue));

                }

                ConfigurationManagerEventSource.Log.GetConfigurationSectionsCompleted(sectionNames,
                                                                                      tenantId.ToString());

                return rDictionary;

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method for adding single config element 
        /// </summary>
        /// <param name="configurationSection">Section to which this configuration object should be saved</param>
        /// <returns>status whether the element was added or not</returns>
        public bool AddConfigurationItem(ConfigurationSection configurationSection)
        {
            // Inserts one new row built from the section's name, its tenant id and its first item.
            try
            {
                ConfigurationManagerEventSource.Log.AddConfigurationItemInitiated(configurationSection.ConfigurationItems[0].Key,
                                                                           configurationSection.ConfigurationItems[0].Value,
                                                                           configurationSection.Name,
                                                                           configurationSection.TenantId.ToString());

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                // A count of exactly one passes; two or more items raise
                // CannotAddMultipleConfigurationItemsException and must go through
                // AddConfigurationItems instead.
                if(configurationSection.ConfigurationItems.Count > 1)
                {
                    
                    ConfigurationManagerEventSource.Log.CannotAddMultipleConfigurationItemsException();
                    throw new CannotAddMultipleConfigurationItemsException();
                }

                // IsValid returns false when the key is not yet in this tenant's section, and this
                // lets the insert go ahead. A true result means the key exists and leads to
                // DuplicateKeyException.
                if (!IsValid(configurationSection, dataContext, false))
                {
                    // The row is filled from the section object: TenantId and Name apply to the
                    // row, while the key and value come from the single item.
                    ConfigurationStore store = new ConfigurationStore();
                    store.TenantId = configurationSection.TenantId;
                    store.ConfigurationKey = configurationSection.ConfigurationItems[0].Key;
                    // The value is stored as its ToString() text, so for example the integer 25 is
                    // saved as "25" and is read back as text.
                    store.ConfigurationValue = configurationSection.ConfigurationItems[0].Value.ToString();
                    store.ConfigurationSection = configurationSection.Name;

                    // InsertOnSubmit only queues the row; nothing reaches the database until
                    // SubmitChanges runs on the next line.
                    dataContext.ConfigurationStores.InsertOnSubmit(store);

                    //Save the changes to db
                    dataContext.SubmitChanges();

                    ConfigurationManagerEventSource.Log.AddConfigurationItemCompleted(configurationSection.ConfigurationItems[0].Key,
                                                                                configurationSection.ConfigurationItems[0].Value,
                                                                                configurationSection.Name,
                                                                                configurationSection.TenantId.ToString());
                }
                else
                {
                    // The existing key was already logged inside IsValid, so only the exception is
                    // raised here.
                    throw new DuplicateKeyException();
                }
            }
            catch (Exception)
            {
                throw;
            }
            // Reached only on success; every failure path ends in an exception, so the method
            // never returns false.
            return true;
        }

        /// <summary>
        ///  Method for adding multiple config elements
        /// </summary>
        /// <param name="configurationSection">Section holding all the configs to be saved</param>
        /// <returns>status whether the elements were added or not</returns>
        public bool AddConfigurationItems(ConfigurationSection configurationSection)
        {
            // Adds all items of the section as new rows in one transaction, so either every row is
            // inserted or none is.
            try
            {
                ConfigurationManagerEventSource.Log.AddConfigurationItemsInitiated(configurationSection.ConfigurationItems.Select(c => c.Key).ToList(),
                                                                           configurationSection.ConfigurationItems.Select(c => (object)c.Value).ToList(),
                                                                           configurationSection.TenantId.ToString(),
                                                                           configurationSection.Name);

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                // IsValid runs on a first data context outside the transaction; the insert below
                // uses a second context opened inside the TransactionScope.
                if (!IsValid(configurationSection, dataContext, false))
                {
                    // The new context is created inside the scope so that its connection takes
                    // part in the ambient transaction. If SubmitChanges throws, scope.Complete is
                    // skipped, and disposing the scope rolls every insert back.
                    using (TransactionScope scope = new TransactionScope())
                    {
                        using (ConfigurationManagerDataDataContext transactionDataContext = new ConfigurationManagerDataDataContext(this.connectionString))
                        {
                            // Select is lazy. The ConfigurationStore objects are built when
                            // InsertAllOnSubmit enumerates the sequence, one per item, all with
                            // the same tenant id and section name.
                            IEnumerable<ConfigurationStore> stores = configurationSection.ConfigurationItems
                                                    .Select(item => new ConfigurationStore()
                                                    {
                                                        TenantId = configurationSection.TenantId,
                                                        ConfigurationSection = configurationSection.Name,
                                                        ConfigurationKey = item.Key,
                                                        ConfigurationValue = item.Value.ToString()
                                                    });

                            // All rows are queued on this context; SubmitChanges sends them as
                            // separate inserts inside the one transaction.
                            transactionDataContext.ConfigurationStores.InsertAllOnSubmit(stores);

                            //Save the changes to db
                            transactionDataContext.SubmitChanges();

                            //Complete the transaction
                            scope.Complete();
                        }
                    }

                    ConfigurationManagerEventSource.Log.AddConfigurationItemsCompleted(configurationSection.ConfigurationItems.Select(c => c.Key).ToList(),
                                                                      configurationSection.ConfigurationItems.Select(c => (object)c.Value).ToList(),
                                                                      configurationSection.TenantId.ToString(),
                                                                      configurationSection.Name);
                }
                else
                {
                    throw new DuplicateKeyException();
                }

            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Method for updating a single config item
        /// </summary>
        /// <param name="configurationSection">section holding the item to be updated</param>
        /// <returns>status whether the element was updated or not</returns>
        public bool UpdateConfigurationItem(ConfigurationSection configurationSection)
        {
            // Overwrites the stored value of the first item's key in the given tenant and section.
            // IsValid itself raises TenantNotFoundException or SectionNotFoundException for a
            // missing tenant or a named but missing section. A false result from it leads to
            // ConfigurationItemNotFoundException below.
            try
            {
                ConfigurationManagerEventSource.Log.UpdateConfigurationItemInitiated(configurationSection.ConfigurationItems[0].Key,
                                                                                     configurationSection.Name,
                                                                                     configurationSection.TenantId.ToString());

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                object updatedValue = null;
                if (IsValid(configurationSection, dataContext, true))
                {
                   // The query filters on tenant, section and key. It is deferred and runs when
                   // Single is called.
                   IQueryable<ConfigurationStore> matchingStores = dataContext.ConfigurationStores
                                                            .Where(data => data.TenantId == configurationSection.TenantId
                                                                           && data.ConfigurationSection.Equals(configurationSection.Name)
                                                                           && data.ConfigurationKey.Equals(configurationSection.ConfigurationItems[0].Key));

                   // Single throws InvalidOperationException unless exactly one row matches, so a
                   // key stored twice in the same section cannot be updated here. Only the first
                   // item's value is written, as ToString() text. The context tracks the change,
                   // and SubmitChanges writes it back.
                   matchingStores.Single(store => store.ConfigurationKey.Equals(configurationSection.ConfigurationItems[0].Key))
                               .ConfigurationValue = configurationSection.ConfigurationItems[0].Value.ToString();

                   updatedValue = configurationSection.ConfigurationItems[0].Value;
                    //Save the changes to db
                    dataContext.SubmitChanges();
                }
                else
                {
                    throw new ConfigurationItemNotFoundException();
                }

                ConfigurationManagerEventSource.Log.UpdateConfigurationItemCompleted(configurationSection.ConfigurationItems[0].Key,
                                                                                     updatedValue,
                                                                                     configurationSection.Name,
                                                                                     configurationSection.TenantId.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Method for updating several config items
        /// </summary>
        /// <param name="configurationSection">section holding the config items to be updated</param>
        /// <returns>status whether the element was updated or not</returns>
        public bool UpdateConfigurationItems(ConfigurationSection configurationSection)
        {
            // Writes new values for several keys of one section in one transaction, matching
            // database rows to items by key name.
            try
            {
                ConfigurationManagerEventSource.Log.UpdateConfigurationItemsInitiated(configurationSection.ConfigurationItems.Select(s => s.Key).ToList(),
                                                                                      configurationSection.Name,
                                                                                      configurationSection.TenantId.ToString());

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                // IsValid raises errors for a missing tenant or section and for blank keys or
                // values; a false result leads to ConfigurationItemNotFoundException.
                if (IsValid(configurationSection, dataContext, true))
                {
                    // The query is only defined here. It runs when the foreach below enumerates
                    // it, inside the TransactionScope.
                    IQueryable<ConfigurationStore> stores = dataContext.ConfigurationStores
                                .Where(data => data.TenantId == configurationSection.TenantId
                                               && data.ConfigurationSection.Equals(configurationSection.Name));
                   
                    using (TransactionScope scope = new TransactionScope())
                    {
                        // IndexOf maps a row's key to the item's position. If a key appears twice
                        // among the items, the value of its first occurrence is used.
                        IList<string> itemKeys = configurationSection.ConfigurationItems.Select(s => s.Key).ToList();
                        foreach (ConfigurationStore store in stores)
                        {
                            // Trace: items [("Host","a"),("Port","25")] and rows Host, Port and
                            // User. Host gives 0 and takes "a", Port gives 1 and takes "25", and
                            // User gives -1 and is left unchanged.
                            int i = itemKeys.IndexOf(store.ConfigurationKey);
                            if (i >= 0)
                            {
                                // The item's value is stored as its ToString() text, as in the
                                // other writes. Each changed row is tracked by the context and
                                // written by SubmitChanges below.
                                store.ConfigurationValue = configurationSection.ConfigurationItems[i].Value.ToString();
                            }
                        }
                        //Save the changes to db
                        dataContext.SubmitChanges();

                        //Complete the transaction
                        scope.Complete();
                    }
                }
                else
                {
                    throw new ConfigurationItemNotFoundException();
                }
            }
            catch (Exception)
            {
                throw;
            }

                // This completion entry sits after the try block, so it is written only when no
                // exception escaped; the method then returns true.
                ConfigurationManagerEventSource.Log.UpdateConfigurationItemsCompleted(configurationSection.ConfigurationItems.Select(s => s.Key).ToList(),
                                                                                      configurationSection.ConfigurationItems.Select(s => (object)s.Value).ToList(),
                                                                                      configurationSection.Name,
                                                                                      configurationSection.TenantId.ToString());

                return true;
        }

        /// <summary>
        /// Method for deleting a config item
        /// </summary>
        /// <param name="key">name of the key</param>
        /// <param name="tenantId">unique identification number of a tenant</param>
        /// <param name="sectionName">section to which this should be deleted from</param>
        /// <returns>status whether the element was deleted or not</returns>
        public bool DeleteConfigurationItem(string key, long tenantId, string sectionName)
        {
            // Removes the row for one key in one tenant's section after the same blank-argument,
            // tenant and key checks that GetConfigurationItem uses.
            try
            {
                ConfigurationManagerEventSource.Log.DeleteConfigurationItemInitiated(key,
                                                                                     sectionName,
                                                                                     tenantId.ToString());
                // A blank key or section name fails before a data context is created.
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(sectionName))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                if (!IsTenantPresent(tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }

                // Deleting a tenant's last row makes IsTenantPresent false for that tenant, so
                // later reads, updates and deletes raise TenantNotFoundException until a new row
                // is added.
                if (IsKeyPresent(key, sectionName, tenantId, dataContext))
                {
                    // IsKeyPresent has already found at least one match; Single also throws
                    // InvalidOperationException if the key appears in more than one row of the
                    // section.
                    ConfigurationStore store = dataContext.ConfigurationStores
                                                .Where(row => row.TenantId == tenantId 
                                                                 && row.ConfigurationSection.Equals(sectionName))
                                                .Single(row => row.ConfigurationKey.Equals(key));

                    //Deleting the data from Db
                    dataContext.ConfigurationStores.DeleteOnSubmit(store);

                    //Save the changes to db
                    dataContext.SubmitChanges();

                }
                else
                {
                    ConfigurationManagerEventSource.Log.ConfigurationItemNotFoundException(key);
                    throw new ConfigurationItemNotFoundException();
                }

                ConfigurationManagerEventSource.Log.DeleteConfigurationItemCompleted(key,
                                                                                     sectionName,
                                                                                     tenantId.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Method for deleting a complete configuration section that is present
        /// in the store
        /// </summary>
        /// <param name="sectionName">name of the section</param>
        /// <param name="tenantId">unique identification number of a tenant</param>
        /// <returns>status whether the section is deleted or not</returns>
        public bool DeleteConfigurationSection(string sectionName, long tenantId)
        {
            // Deletes every row of the named section for one tenant in a single SubmitChanges;
            // rows with the same section name under other tenants are left alone.
            try
            {
                ConfigurationManagerEventSource.Log.DeleteConfigurationSectionInitiated(sectionName,
                                                                                        tenantId.ToString());
                if (string.IsNullOrEmpty(sectionName))
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }

                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                // The tenant is checked before the section, so a wrong tenant id is reported as
                // TenantNotFoundException.
                if (!IsTenantPresent(tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.TenantNotFoundException(tenantId.ToString());
                    throw new TenantNotFoundException();
                }

                // A section that has no rows becomes SectionNotFoundException here, and the call
                // does not quietly finish with nothing deleted.
                if (!IsSectionPresent(sectionName, tenantId, dataContext))
                {
                    ConfigurationManagerEventSource.Log.SectionNotFoundException(sectionName);
                    throw new SectionNotFoundException();
                }

                // DeleteAllOnSubmit enumerates this query and loads each row so it can be marked
                // for deletion. A section with n keys becomes n deletes on submit.
                var section = dataContext.ConfigurationStores
                            .Where(store => store.TenantId == tenantId && store.ConfigurationSection.Equals(sectionName));

                dataContext.ConfigurationStores.DeleteAllOnSubmit(section);

                //Save the changes to db
                dataContext.SubmitChanges();

                ConfigurationManagerEventSource.Log.DeleteConfigurationSectionCompleted(sectionName,
                                                                                        tenantId.ToString());
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Method for Getting the number of records available in the data store
        /// </summary>
        /// <returns>number of records in store</returns>
        public int GetRecordCount()
        {
            // Counts rows across all tenants and sections, with no tenant filter and no logging.
            // Count runs in the database, so no rows are loaded.
            try
            {
                //Data context to connect with the database
                ConfigurationManagerDataDataContext dataContext = new ConfigurationManagerDataDataContext(this.connectionString);

                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                return (from store in dataContext.ConfigurationStores
                        select store).Count();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Method for validating whether the key is present 
        /// in the data store
        /// </summary>
        /// <param name="key">key to search for in the data store</param>
        /// <returns>status whether the key was present or not</returns>
        private bool IsKeyPresent(string key, string sectionName, long tenantId, ConfigurationManagerDataDataContext dataContext)
        {
            // True when this tenant has a row in this section with exactly this key. Any runs as a
            // single existence query, so no rows are loaded. GetConfigurationItem,
            // DeleteConfigurationItem and IsValid all rely on it.
            try
            {
                return dataContext.ConfigurationStores
                                    .Where(store => store.TenantId == tenantId && store.ConfigurationSection.Equals(sectionName))
                                    .Any(store => store.ConfigurationKey.Equals(key));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// True when the tenant has at least one row in the named section. Sections have no table
        /// of their own, so a section with no keys left counts as absent.
        /// </summary>
        private bool IsSectionPresent(string sectionName, long tenantId, ConfigurationManagerDataDataContext dataContext)
        {
            try
            {
                return dataContext.ConfigurationStores
                                        .Where(store => store.TenantId == tenantId)
                                        .Any(store => store.ConfigurationSection.Equals(sectionName));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// True when any row in the store carries this tenant id. There is no tenant table here, so
        /// a tenant with no settings counts as absent, and every tenant-specific read, update and
        /// delete is refused for it.
        /// </summary>
        private bool IsTenantPresent(long tenantId, ConfigurationManagerDataDataContext dataContext)
        {
            try
            {
                return dataContext.ConfigurationStores
                                        .Any(store => store.TenantId == tenantId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Shared check for adds, where isUpdateCalled is false, and updates, where it is true.
        /// For an add, true means some key is already present; for an update, true means every
        /// key is present.
        /// </summary>
        private bool IsValid(ConfigurationSection configurationSection, ConfigurationManagerDataDataContext dataContext, bool isUpdateCalled)
        {
            try
            {
                IList<string> keysPresent = new List<string>();
                IList<string> keysNotPresent = new List<string>();
                if (dataContext == null)
                {
                    ConfigurationManagerEventSource.Log.UnavailableConfigurationStoreException();
                    throw new UnavailableConfigurationValueStoreException();
                }

                // A null section, a null item list and zero items all raise
                // ArgumentNullOrEmptyException before any item is touched.
                if (configurationSection != null && configurationSection.ConfigurationItems != null && configurationSection.ConfigurationItems.Count > 0)
                {
                    if (IsTenantPresent(configurationSection.TenantId, dataContext))
                    {
                        // A null or empty section name skips this check, and the keys are then
                        // looked up under that name as given.
                        if (isUpdateCalled && !string.IsNullOrEmpty(configurationSection.Name) && (!IsSectionPresent(configurationSection.Name, configurationSection.TenantId, dataContext)))
                        {
                            ConfigurationManagerEventSource.Log.SectionNotFoundException(configurationSection.Name);
                            throw new SectionNotFoundException();
                        }
                        // Items are checked in list order. The first blank key or value stops the
                        // loop with an exception, so in that case the key lists below are never
                        // logged.
                        foreach (var item in configurationSection.ConfigurationItems)
                        {

                            // The value is tested through its ToString() text, so a value whose
                            // text is empty, such as an empty string, is refused just as null is.
                            if (String.IsNullOrEmpty(item.Key) || item.Value == null || String.IsNullOrEmpty(item.Value.ToString()))
                            {
                                ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                                throw new ArgumentNullOrEmptyException();
                            }

                            // Each item costs one existence query, so an update of ten keys makes
                            // ten lookups before any write.
                            if (!IsKeyPresent(item.Key, configurationSection.Name, configurationSection.TenantId, dataContext))
                            {
                                keysNotPresent.Add(item.Key);
                            }
                            else
                            {
                                keysPresent.Add(item.Key);
                            }
                        }

                        // For adds, keys that already exist are logged as one comma-joined list,
                        // for example "Host,Port". IsValid does not throw for them; raising an
                        // error is left to the caller and its reading of the returned value.
                        if (keysPresent.Count > 0 && !isUpdateCalled)
                        {
                           ConfigurationManagerEventSource.Log.DuplicateKeyException(String.Join(",", keysPresent));
                        }
                        // For updates, missing keys are logged the same way, and here too the
                        // caller decides from the returned value what to throw.
                        if (keysNotPresent.Count > 0 && isUpdateCalled)
                        {
                            ConfigurationManagerEventSource.Log.ConfigurationItemNotFoundException(String.Join(",", keysNotPresent));
                        }
                        // An add may go ahead only when no key is present, an update only when
                        // every key is.
                        return isUpdateCalled ? keysNotPresent.Count == 0 : keysPresent.Count > 0;
                    }
                    else
                    {
                        // For an add, a tenant with no rows is not an error. Control falls through
                        // to return false without examining the items, so the items can be
                        // inserted as the tenant's first rows.
                        if (isUpdateCalled)
                        {
                            ConfigurationManagerEventSource.Log.TenantNotFoundException(configurationSection.TenantId.ToString());
                            throw new TenantNotFoundException();
                        }
                    }
                }
                else
                {
                    ConfigurationManagerEventSource.Log.ArgumentNullOrEmptyException();
                    throw new ArgumentNullOrEmptyException();
                }
                return false;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
