/*
 * Configures Entity Framework 6 in code to use System.Data.SQLite. The ADO.NET factory and the EF6
 * provider services are registered under both invariant names, and a resolver maps a connection to
 * its factory by the connection's type. EF6 finds this class because it is a DbConfiguration in
 * the same assembly as the context.
 */
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Dominio.EntityFramework.Context
{
    public class AppDbConfiguration : DbConfiguration
    {
        public AppDbConfiguration()
        {
            // SQLiteProviderFactory supplies the EF6 provider services, and that one instance is
            // registered under both names below.
            var providerServices = (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));

            // Both invariant names are registered, so the provider resolves under either name.
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite", providerServices);
            SetProviderServices("System.Data.SQLite.EF6", providerServices);
            SetProviderFactoryResolver(new ProviderFactoryResolver());
        }

        // O Mono não resolve a factory a partir da conexão (DbProviderFactories.GetFactory(DbConnection) devolve null).
        private class ProviderFactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                // A plain SQLite connection gets the ADO.NET factory.
                if (connection is SQLiteConnection)
                {
                    return SQLiteFactory.Instance;
                }

                // An EntityConnection, which wraps the store connection, gets EF's own factory.
                if (connection is EntityConnection)
                {
                    return EntityProviderFactory.Instance;
                }

                // Any other connection falls back to the framework lookup.
                return DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
