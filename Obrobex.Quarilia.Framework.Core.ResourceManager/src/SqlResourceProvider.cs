/*
 * Localized resource strings (such as exception messages) per tenant, culture, resource type and key,
 * read from the Resources table through the connection string QuariliaResourceManagerConnectionStringKey
 * in app.config. A row of the tenant and culture asked for wins over the shared row (tenant 0, culture "");
 * with neither, the key itself is returned.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;

namespace Obrobex.Quarilia.Framework.Core.ResourceManager
{
    public class SqlResourceProvider
    {
        public SqlResourceProvider(long tenantId)
        {
        }

        public object GetResource(long tenantId, string cultureName, string resourceType, string resourceKey)
        {
            string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["QuariliaResourceManagerConnectionStringKey"].ConnectionString;
            using (DataContext dataContext = new DataContext(DbConnectionFactory.Create(connectionString)))
            {
                string value = (from resource in dataContext.GetTable<Resource>()
                                where (resource.TenantId == tenantId || resource.TenantId == 0)
                                      && (resource.CultureName == cultureName || resource.CultureName == "")
                                      && resource.ResourceType == resourceType && resource.ResourceKey == resourceKey
                                orderby resource.TenantId descending, resource.CultureName descending
                                select resource.ResourceValue).FirstOrDefault();
                return value ?? resourceKey;
            }
        }
    }

    [Table(Name = "dbo.Resources")]
    public class Resource
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ResourceId { get; set; }
        [Column] public long TenantId { get; set; }
        [Column] public string CultureName { get; set; }
        [Column] public string ResourceType { get; set; }
        [Column] public string ResourceKey { get; set; }
        [Column] public string ResourceValue { get; set; }
    }
}
