// Stand-in for Enterprise Library Data's DatabaseFactory (not served by any registry). A database is a
// connection string of the application's configuration, opened with the ADO.NET provider that its
// providerName names (System.Data.SqlClient when empty), found through DbProviderFactories: Mono registers
// Mono.Data.Sqlite, and a <system.data><DbProviderFactories> entry in the configuration registers others such
// as MySqlConnector. The default database is named by
//   <section name="dataConfiguration" type="Microsoft.Practices.EnterpriseLibrary.Data.Configuration.DatabaseSettings, Microsoft.Practices.EnterpriseLibrary.Data" />
//   <dataConfiguration defaultDatabase="…" />
using System.Configuration;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase()
        {
            var settings = ConfigurationManager.GetSection(DatabaseSettings.SectionName) as DatabaseSettings;
            if (settings == null || string.IsNullOrEmpty(settings.DefaultDatabase))
                throw new ConfigurationErrorsException("No default database: <dataConfiguration defaultDatabase=\"…\"/> is missing.");
            return CreateDatabase(settings.DefaultDatabase);
        }

        public static Database CreateDatabase(string name)
        {
            var connectionString = ConfigurationManager.ConnectionStrings[name];
            if (connectionString == null)
                throw new ConfigurationErrorsException("No connection string named " + name + ".");
            string provider = string.IsNullOrEmpty(connectionString.ProviderName) ? "System.Data.SqlClient" : connectionString.ProviderName;
            return new Database(connectionString.ConnectionString, DbProviderFactories.GetFactory(provider));
        }
    }
}
