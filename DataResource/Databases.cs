using System;

namespace DataResource
{
    public static class Databases
    {
        /// <summary>
        /// Maps a database name such as "SQLite" or "MySQL" to its type; any other name is SQL Server.
        /// </summary>
        public static DatabaseType ToIndex(string database)
        {
            DatabaseType type;
            return Enum.TryParse(database, true, out type) ? type : DatabaseType.MSSQL;
        }
    }
}
