/*
 * Opens the connection of every DataContext. The ADO.NET provider is the one named by the
 * app.config setting QuariliaDataProvider (an invariant name under system.data/DbProviderFactories);
 * without it the connection is a SqlConnection to SQL Server.
 */
using System.Data.Common;

namespace Obrobex.Quarilia.Framework.Core.ConfigurationManager
{
    public static class DbConnectionFactory
    {
        public static DbConnection Create(string connectionString)
        {
            string provider = System.Configuration.ConfigurationManager.AppSettings["QuariliaDataProvider"];
            DbConnection connection = DbProviderFactories.GetFactory(string.IsNullOrEmpty(provider) ? "System.Data.SqlClient" : provider)
                                                         .CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }
    }
}
