/*
 * Hands out one SmartCareRepository for each database type and connection string pair, behind a
 * single lazily created instance. GetSmartCareRepository first resolves a DbProvider through
 * GetDbProvider and then builds a repository for that provider on first request. Both lookups are
 * cached, so later calls with the same pair return the same provider and repository objects. The
 * database type string picks the provider class, and an unrecognised type throws
 * NotImplementedException before anything is cached.
 */
using System.Collections.Generic;
using DataResource;
using DataResourceProvider;

namespace EventTransaction
{
    internal class RepositoryProvider
    {
        private static RepositoryProvider _current;
        public static RepositoryProvider Current
        {
            get { return _current ?? (_current = new RepositoryProvider()); }
        }

        /// <summary>
        /// The outer key is the database type and the inner key is the connection string. Keys are
        /// compared exactly, so two connection strings that differ only in spacing or case get
        /// separate providers.
        /// </summary>
        private readonly IDictionary<string, IDictionary<string, DbProvider>> _dbProviders =
            new Dictionary<string, IDictionary<string, DbProvider>>();
        /// <summary>
        /// Keyed by the provider instance. GetDbProvider returns the cached instance for a pair, so
        /// repeated requests for that pair land on the same entry here.
        /// </summary>
        private readonly IDictionary<DbProvider, SmartCareRepository> _smartCareRepositories =
            new Dictionary<DbProvider, SmartCareRepository>();

        /// <summary>
        /// The private constructor means instances can only come from Current.
        /// </summary>
        private RepositoryProvider() {}

        public SmartCareRepository GetSmartCareRepository(string dbType, string connectionString)
        {
            var dbProvider = GetDbProvider(dbType, connectionString);

            if (!_smartCareRepositories.ContainsKey(dbProvider))
            {
                _smartCareRepositories[dbProvider] = CreateSmartCareRepository(dbProvider);
            }

            return _smartCareRepositories[dbProvider];
        }

        private DbProvider GetDbProvider(string dbType, string connectionString)
        {
            if (!_dbProviders.ContainsKey(dbType))
            {
                _dbProviders[dbType] = new Dictionary<string, DbProvider>();
            }

            if (!_dbProviders[dbType].ContainsKey(connectionString))
            {
                _dbProviders[dbType][connectionString] = CreateDbProvider(dbType, connectionString);
            }

            return _dbProviders[dbType][connectionString];
        }

        private static DbProvider CreateDbProvider(string dbType, string connectionString)
        {
            switch (dbType)
            {
                // Only the exact strings "MySQL" and "MSSQL" are matched. For example, "mysql"
                // falls through to default and throws.
                case "MySQL":
                    return new MySqlProvider(connectionString);
                case "MSSQL":
                    return new SqlProvider(connectionString);
                default:
                    throw new System.NotImplementedException(string.Format("{0} is not supported!", dbType));
            }
        }

        private static SmartCareRepository CreateSmartCareRepository(DbProvider dbProvider)
        {
            if (dbProvider is MySqlProvider)
            {
                return new SmartCareRepository(dbProvider, new MySqlSmartCareCommandProvider());
            }
            else if (dbProvider is SqlProvider)
            {
                return new SmartCareRepository(dbProvider, new MySqlSmartCareCommandProvider());
            }
            // Reached only for a provider that is neither a MySqlProvider nor a SqlProvider.
            throw new System.NotImplementedException(string.Format("SmartCareRepository does not support {0}.", dbProvider));
        }
    }
}
