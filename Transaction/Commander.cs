/*
 * Picks one database-specific command worker at Start and routes Stop and Command to it.
 * ConnectionString and MaxQueueNumber only store values, so they must be called before Start to
 * reach the worker that Start creates. Before Start the selected type defaults to SQLite with no
 * worker, so Command answers with the 505 error and Stop returns an empty string.
 */
using System.Data.SQLite;
using System.Data.SqlClient;
using DataResource;

namespace Transaction
{
    public interface ICommander
    {
        string Start(string database);
        string Stop();
        void ConnectionString(string connString);
        void MaxQueueNumber(int max);
        string Command(string method, int channel, string data);
    }

    public class Commander : ICommander
    {
        /// <summary>
        /// Static, so a connection string set through any Commander instance is shared by all of
        /// them.
        /// </summary>
        private static string _connString;
        private MSSQLCommand MSSQLCommandControl = null;
        private SQLiteCommand SQLiteCommandControl = null;
        private DatabaseType DatabaseType = DatabaseType.SQLite;

        private int _maxCount = 10000;

        public void ConnectionString(string connString)
        {
            _connString = connString;
        }

        public void MaxQueueNumber(int max)
        {
            _maxCount = max;
        }

        public string Start(string database)
        {
            // Any type other than SQLite, whatever Databases.ToIndex returns, falls to the default
            // branch and gets the MSSQL worker.
            DatabaseType = Databases.ToIndex(database);
            switch (DatabaseType)
            {
                default:
                    MSSQLCommandControl = new MSSQLCommand();
                    MSSQLCommandControl.MaxQueueNumber(_maxCount);
                    if (!string.IsNullOrEmpty(_connString)) MSSQLCommandControl.ConnectionString(_connString);
                    return MSSQLCommandControl.Start();
                case DatabaseType.SQLite:
                    SQLiteCommandControl = new SQLiteCommand();
                    SQLiteCommandControl.MaxQueueNumber(_maxCount);
                    // A null or empty stored string is not passed on, so the worker keeps whatever
                    // connection setting it has by itself.
                    if (!string.IsNullOrEmpty(_connString)) SQLiteCommandControl.ConnectionString(_connString);
                    return SQLiteCommandControl.Start();
            }
        }

        public string Stop()
        {
            switch (DatabaseType)
            {
                default:
                    if (MSSQLCommandControl != null) return MSSQLCommandControl.Stop();
                    break;
                case DatabaseType.SQLite:
                    if (SQLiteCommandControl != null) return SQLiteCommandControl.Stop();
                    break;
            }
            return "";
        }

        public string Command(string method, int channel, string data)
        {
            switch (DatabaseType)
            {
                default:
                    if (MSSQLCommandControl != null) return MSSQLCommandControl.Command(method, channel, data);
                    break;
                case DatabaseType.SQLite:
                    if (SQLiteCommandControl != null) return SQLiteCommandControl.Command(method, channel, data);
                    break;
            }
            // Reached only when the selected worker was never created, that is, when Command runs
            // before Start.
            return "<Result status=\"505\">Command Error</Result>";
        }
    }
}
