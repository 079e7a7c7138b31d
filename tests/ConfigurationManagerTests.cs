/*
 * These tests check SqlConfigurationManager against the database and XmlConfigurationManager
 * against app.config. Each Sql test first clears the sections of its own tenants (901, 902 and
 * 903) through a helper that ignores "not found", so reruns start from the same state. The first
 * test takes a record count after clean-up and checks the net change at the end. The other tests
 * check which exception each bad request gives: an empty key, a missing key, section or tenant, a
 * duplicate add, or a partly missing list of sections.
 */
using System.Collections.Generic;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using Xunit;

namespace Backend.Tests
{
    public class ConfigurationManagerTests
    {
        /// <summary>
        /// Reads keyValues in pairs of key and value, so Section(901, "Mail", "Port", "25", "User",
        /// "u") gives the two items Port=25 and User=u; an odd count throws
        /// IndexOutOfRangeException at keyValues[i + 1].
        /// </summary>
        private static ConfigurationSection Section(long tenantId, string name, params string[] keyValues)
        {
            var section = new ConfigurationSection { Name = name, TenantId = tenantId };
            for (int i = 0; i < keyValues.Length; i += 2)
                section.ConfigurationItems.Add(new ConfigurationItem { Key = keyValues[i], Value = keyValues[i + 1] });
            return section;
        }

        [Fact]
        public void SqlConfigurationItemsAreAddedReadUpdatedAndDeletedPerTenant()
        {
            var manager = new SqlConfigurationManager();
            manager.DeleteConfigurationSectionIfPresent("Mail", 901);
            manager.DeleteConfigurationSectionIfPresent("Mail", 902);
            // Four items are added below (three for 901, one for 902), then User of 901 and the
            // only item of 902 are removed, so the final check expects the count to rise by
            // exactly two.
            int recordCount = manager.GetRecordCount();

            Assert.True(manager.AddConfigurationItem(Section(901, "Mail", "Host", "a.example")));
            Assert.True(manager.AddConfigurationItems(Section(901, "Mail", "Port", "25", "User", "u")));
            Assert.True(manager.AddConfigurationItem(Section(902, "Mail", "Host", "b.example")));

            Assert.Equal("a.example", manager.GetConfigurationItem("Host", 901, "Mail"));
            Assert.Equal("b.example", manager.GetConfigurationItem("Host", 902, "Mail"));
            // The values are expected in the order the keys were asked for (User, then Port), not
            // the order they were added.
            Assert.Equal(new List<object> { "u", "25" }, manager.GetConfigurationItems(new List<string> { "User", "Port" }, 901, "Mail"));

            Assert.True(manager.UpdateConfigurationItem(Section(901, "Mail", "Host", "c.example")));
            Assert.True(manager.UpdateConfigurationItems(Section(901, "Mail", "Port", "587", "User", "v")));
            IDictionary<string, object> mail = manager.GetConfigurationSection("Mail", 901);
            Assert.Equal("c.example", mail["Host"]);
            Assert.Equal("587", mail["Port"]);
            Assert.Equal("v", manager.GetConfigurationSections(new List<string> { "Mail" }, 901)["Mail"]["User"]);

            Assert.True(manager.DeleteConfigurationItem("User", 901, "Mail"));
            Assert.Throws<ConfigurationItemNotFoundException>(() => manager.GetConfigurationItem("User", 901, "Mail"));
            Assert.True(manager.DeleteConfigurationSection("Mail", 902));
            // Once 902 has lost its only section, a read for that tenant is expected to report the
            // tenant as missing, not the section.
            Assert.Throws<TenantNotFoundException>(() => manager.GetConfigurationItem("Host", 902, "Mail"));
            Assert.Equal(recordCount + 2, manager.GetRecordCount());
        }
    }

    public class ConfigurationManagerErrorTests
    {
        [Fact]
        public void SqlConfigurationRefusesEmptyKeyMissingItemAndDuplicateAdd()
        {
            var manager = new SqlConfigurationManager();
            manager.DeleteConfigurationSectionIfPresent("Dup", 903);
            var item = new ConfigurationSection { Name = "Dup", TenantId = 903 };
            item.ConfigurationItems.Add(new ConfigurationItem { Key = "K", Value = "1" });
            // The result isn't asserted because this add is only setup for the duplicate checks
            // below.
            manager.AddConfigurationItem(item);

            Assert.Throws<ArgumentNullOrEmptyException>(() => manager.GetConfigurationItem("", 903, "Dup"));
            Assert.Throws<ConfigurationItemNotFoundException>(() => manager.GetConfigurationItem("Missing", 903, "Dup"));
            Assert.Throws<DuplicateKeyException>(() => manager.AddConfigurationItem(item));
            // Only the first of the keys is present: the add refuses it, the update finds "New" missing.
            item.ConfigurationItems.Add(new ConfigurationItem { Key = "New", Value = "2" });
            Assert.Throws<DuplicateKeyException>(() => manager.AddConfigurationItems(item));
            // Swapping the two items puts "New" ahead of "K", so the update meets the missing key
            // before the present one.
            item.ConfigurationItems = new List<ConfigurationItem> { item.ConfigurationItems[1], item.ConfigurationItems[0] };
            Assert.Throws<ConfigurationItemNotFoundException>(() => manager.UpdateConfigurationItems(item));
            Assert.Throws<SectionNotFoundException>(() => manager.GetConfigurationSection("Other", 903));
        }

        [Fact]
        public void XmlConfigurationReadsTenantSectionsFromAppConfig()
        {
            // The current directory is pointed at the test output folder before the manager is
            // built, so any path that is resolved against the current directory lands there.
            System.IO.Directory.SetCurrentDirectory(System.AppDomain.CurrentDomain.BaseDirectory);
            var manager = new XmlConfigurationManager();
            Assert.Equal("localhost", manager.GetConfigurationItem("Host", 1, "Mail"));
            Assert.Equal("2525", manager.GetConfigurationSection("Mail", 1)["Port"]);
            Assert.Throws<ConfigurationItemNotFoundException>(() => manager.GetConfigurationItem("Nope", 1, "Mail"));

            var sections = manager.GetConfigurationSections(new List<string> { "Push", "Mail", "Sms" }, 1);
            Assert.Equal(new[] { "2525", "ClickATellSms", "true" }, new[] { sections["Mail"]["Port"], sections["Sms"]["Gateway"], sections["Push"]["Enabled"] });
            Assert.Equal("true", manager.GetConfigurationSections(new List<string> { "Push" }, 1)["Push"]["Enabled"]);
            // A single unknown name among otherwise known sections is expected to fail the whole
            // call rather than return the known ones.
            Assert.Throws<SectionNotFoundException>(() => manager.GetConfigurationSections(new List<string> { "Mail", "Sms", "Push", "Fax" }, 1));
        }
    }

    internal static class ConfigurationTestExtensions
    {
        /// <summary>
        /// Only the two "not found" exceptions are swallowed, so clean-up succeeds on a fresh
        /// database while any other failure still fails the test.
        /// </summary>
        public static void DeleteConfigurationSectionIfPresent(this SqlConfigurationManager manager, string section, long tenantId)
        {
            try { manager.DeleteConfigurationSection(section, tenantId); }
            catch (TenantNotFoundException) { }
            catch (SectionNotFoundException) { }
        }
    }
}
