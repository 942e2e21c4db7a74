/*
 * Supplies MySqlConnector objects to the DbProvider base. Connections are built from the stored
 * connection string, and parameters and data adapters are created directly. The DbProviderFactory
 * members pass straight through to MySqlConnectorFactory.Instance.
 */
using System.Data.Common;
using System.Security;
using System.Security.Permissions;
using DataResource;
using MySqlConnector;

namespace DataResourceProvider
{
    /// <summary>
    /// The MySQL provider: parameters, connections and adapters of MySqlConnector. The
    /// DbProviderFactory members forward to its factory.
    /// </summary>
    public class MySqlProvider : DbProvider
    {
        /// <summary>
        /// Set once in the constructor to MySqlConnectorFactory.Instance; every override in the
        /// DbProviderFactory region delegates to it.
        /// </summary>
        private readonly DbProviderFactory _dbProviderFactory;


        public MySqlProvider(string connectionString)
            : base(connectionString)
        {
            _dbProviderFactory = MySqlConnectorFactory.Instance;
        }

        /// <summary>
        /// Builds the connection string from its parts and hands it to the other constructor, so
        /// both constructors end up with the same factory.
        /// </summary>
        public MySqlProvider(string address, string port, string dbName, string userId, string password)
            : this(CreateConnectionString(address, dbName, port, userId, password))
        {
        }

        private static string CreateConnectionString(string address, string dbName, string port, string userId, string password)
        {
            // Placeholders follow the argument order of the call below, not the key order:
            // address, dbName, userId, password, port. For example, address db1, port 3306, dbName
            // shop, userId app and password pw give
            // Server=db1;Port=3306;Database=shop;Uid=app;Pwd=pw;.
            const string connectionStringFormat = "Server={0};Port={4};Database={1};Uid={2};Pwd={3};";
            return string.Format(connectionStringFormat, address, dbName, userId, password, port);
        }

        public override DbParameter CreateParameter(string key, object val)
        {
            return new MySqlParameter(key, val);
        }

        public override DbConnection CreateConnection()
        {
            // Each call returns a new, unopened connection built from the base class's
            // ConnectionString; the caller owns and disposes it.
            return new MySqlConnection(ConnectionString);
        }

        public override DataAdapter CreateDataAdapter(DbCommand command)
        {
            // The command must be a MySqlCommand; any other DbCommand makes this cast throw
            // InvalidCastException.
            return new MySqlDataAdapter((MySqlCommand)command);
        }

        #region DbProviderFactory Members

        public override bool CanCreateDataSourceEnumerator
        {
            get
            {
                return _dbProviderFactory.CanCreateDataSourceEnumerator;
            }
        }

        public override DbCommand CreateCommand()
        {
            return _dbProviderFactory.CreateCommand();
        }

        public override DbCommandBuilder CreateCommandBuilder()
        {
            return _dbProviderFactory.CreateCommandBuilder();
        }

        public override DbConnectionStringBuilder CreateConnectionStringBuilder()
        {
            return _dbProviderFactory.CreateConnectionStringBuilder();
        }

        public override DbDataAdapter CreateDataAdapter()
        {
            return _dbProviderFactory.CreateDataAdapter();
        }

        public override DbDataSourceEnumerator CreateDataSourceEnumerator()
        {
            return _dbProviderFactory.CreateDataSourceEnumerator();
        }

        public override DbParameter CreateParameter()
        {
            return _dbProviderFactory.CreateParameter();
        }

        public override CodeAccessPermission CreatePermission(PermissionState state)
        {
            return _dbProviderFactory.CreatePermission(state);
        }

        #endregion
    }
}
