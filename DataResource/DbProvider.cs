/*
 * Base for database providers: a subclass fixes its connection string once at construction and
 * supplies the matching parameter, connection and adapter objects behind one abstract surface.
 */
using System.Data.Common;

namespace DataResource
{
    /// <summary>
    /// A provider factory bound to one connection string.
    /// </summary>
    public abstract class DbProvider : DbProviderFactory
    {
        public string ConnectionString { get; private set; }

        protected DbProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public abstract DbParameter CreateParameter(string key, object val);

        public abstract override DbConnection CreateConnection();

        public abstract DataAdapter CreateDataAdapter(DbCommand command);
    }
}
