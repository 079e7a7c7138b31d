using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>Gives a test tenant the configuration items that the parts read.</summary>
    internal static class TestTenant
    {
        public const string Database = "Host=localhost;Database=quarilia;Username=quarilia;Password=quarilia";

        public static void Configure(long tenantId, string sectionName, params string[] keyValues)
        {
            var manager = new SqlConfigurationManager();
            manager.DeleteConfigurationSectionIfPresent(sectionName, tenantId);
            var section = new ConfigurationSection { Name = sectionName, TenantId = tenantId };
            for (int i = 0; i < keyValues.Length; i += 2)
                section.ConfigurationItems.Add(new ConfigurationItem { Key = keyValues[i], Value = keyValues[i + 1] });
            manager.AddConfigurationItems(section);
        }
    }
}
