/*
 * Turns each child element named Add inside a section into a ConfigurationItemElement and indexes
 * the entries by their Key string. As a BasicMap, the collection is written as plain Add elements
 * rather than as add, remove and clear directives.
 */
using System;
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Represents the collection of value elements in the custom config file
    /// </summary>
    public class ConfigurationItemElementCollection : ConfigurationElementCollection
    {
        const string ELEMENTNAME = "Add";
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }
        protected override String ElementName
        {
            get { return ELEMENTNAME; }
        }
        protected override ConfigurationElement CreateNewElement()
        {
            return new ConfigurationItemElement();
        }
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((ConfigurationItemElement)element).Key;
        }
    }
}
