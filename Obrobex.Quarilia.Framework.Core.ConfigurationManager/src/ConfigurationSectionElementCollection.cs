/*
 * Collects a tenant's sections, each written as a child element named Section, creating a
 * ConfigurationSectionElement for each and keying it by its Name. The readers in
 * XmlConfigurationManager walk this collection in document order instead of looking sections up by
 * key.
 */
using System;
using System.Configuration;
namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    /// <summary>
    /// Represents a collection of custom config file's section elements
    /// </summary>
    public class ConfigurationSectionElementCollection : ConfigurationElementCollection
    {
        const string ELEMENTNAME = "Section";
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
            return new ConfigurationSectionElement();
        }
        protected override Object GetElementKey(ConfigurationElement element)
        {
            return ((ConfigurationSectionElement)element).SectionName;
        }
    }
}
