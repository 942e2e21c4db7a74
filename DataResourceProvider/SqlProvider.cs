/*
 * Supplies SQL Server objects through the DbProvider surface, so code that holds only a DbProvider
 * works with SqlClient types.
 */
using System.Data.Common;
using System.Data.SqlClient;
using DataResource;

namespace DataResourceProvider
{
    /// <summary>
    /// The SQL Server provider: parameters, connections and adapters of System.Data.SqlClient.
    /// </summary>
    public class SqlProvider : DbProvider
    {
        public SqlProvider(string connectionString)
            : base(connectionString)
        {
        }

        public override DbParameter CreateParameter(string key, object val)
        {
            return new SqlParameter(key, val);
        }

        public override DbConnection CreateConnection()
        {
            return new SqlConnection(ConnectionString);
        }

        public override DataAdapter CreateDataAdapter(DbCommand command)
        {
            // The cast throws InvalidCastException when the command is not a SqlCommand, such as
            // one created by another provider.
            return new SqlDataAdapter((SqlCommand)command);
        }
    }
}
