/*
 * Runs SQL against one of three engines (SQL Server, MySQL or SQLite), chosen by DatabaseType,
 * through the matching connection that the caller assigns beforehand. Data lives in per-day tables
 * whose names end in a _YYYY_MM_DD mark. Each day's table sits either in the live database or in a
 * monthly archive database named trans_YYYY_MM. A time range in milliseconds since 1970 is
 * expanded day by day into a UNION of per-day SELECTs built from placeholder SQL, and the paged
 * variant runs a count over that union before fetching one page. _databases caches the archive
 * table lists between the existence checks, and every query method returns the shared _result
 * table, replacing it on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Linq;
using MySqlConnector;

namespace DataResource
{
    public class DataResourceWorker : IDisposable
    {
        /// <summary>
        /// Epoch base for every millisecond conversion in the class. Its Kind is Unspecified, so no
        /// time-zone shift is applied, and ConvertIntDatetime and ToUtc are inverses of each other
        /// up to millisecond truncation.
        /// </summary>
        private static DateTime _datetime1970 = new DateTime(1970, 1, 1, 0, 0, 0);
        /// <summary>
        /// Switches in this class treat MSSQL as their default branch, so any value they do not
        /// list explicitly takes the SQL Server path.
        /// </summary>
        public DatabaseType DatabaseType = DatabaseType.MSSQL;
        /// <summary>
        /// The Query methods replace this field with a new table and return that same instance, so
        /// the table a caller last received is the one DisposeDataTable clears and Dispose
        /// disposes.
        /// </summary>
        private DataTable _result = new DataTable();

        public readonly List<string>
            Tables =
                new List<string>
                {
                    "ReportDailyExceptionByRegister", "SearchTransactionCondition",
                    "SearchTransactionConditionForException",
                    "SearchTransactionConditionForExceptionAmount", "SearchTransactionConditionForKeyword",
                    "SearchTransactionConditionForTag", "Transaction", "TransactionException", "TransactionExceptionCase",
                    "TransactionItem", "TransactionParsedLog", "TransactionTag"
                };

        public readonly List<string> SelectedCasetables = new List<string>
        {
            "SelectedTransactionCase",
            "SelectedTransactionCaseComment",
            "SelectedTransactionLog"
        };

        /// <summary>
        /// Maps a database or schema name to the names of its base tables. ReadAvailableDatabase
        /// rebuilds it, and CheckHistoryTableExist reads it so archive checks need no round trip
        /// per table.
        /// </summary>
        private Dictionary<string, List<string>> _databases = new Dictionary<string, List<string>>();
        /// <summary>
        /// Seconds; applied to the SQL Server and MySQL commands only, while the SQLite commands
        /// keep the provider default.
        /// </summary>
        private const int CommandTimeout = 180;
        public SqlConnection SqlConnection;
        /// <summary>
        /// Milliseconds since 1970. FindDatabaseTableName casts it to ulong, which drops any
        /// fractional part before the value picks the day table.
        /// </summary>
        public double TransactionStartTime;
        public List<string> SystemTables;
        public SQLiteConnection ConnectionSQLite;
        public MySqlConnection MySqlConnection;

        public DataResourceWorker()
        {
            _disposed = false;
        }

        /// <summary>
        /// Exceptions from the disposal path are swallowed, so calling Dispose never throws to the
        /// caller.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {
                //  ignored
            }
        }

        #region Dispose

        private bool _disposed;

        /// <summary>
        /// Only the current _result table is released here; the three connection fields are not
        /// closed or disposed, so they remain the caller's to manage.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_result != null) _result.Dispose();
                }
                _result = null;
                _disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Derives the day table for TransactionStartTime, creates it when the database has no
        /// table of that name, and returns the name as the caller should reference it. For example,
        /// a TransactionStartTime of 86400000 gives day 1970-01-02, so table "Transaction" becomes
        /// Transaction_1970_01_02, with month and day each passed through Utility.AddZeroToNumber
        /// at width 2.
        /// </summary>
        public string FindDatabaseTableName(string table, string database = null)
        {
            if (SystemTables == null)
                ListMSSQLSystemTable();
            var d = ConvertIntDatetime((ulong)TransactionStartTime);
            var tableName = $"{table}_{d.Year}_{Utility.AddZeroToNumber(d.Month.ToString(), 2)}_{Utility.AddZeroToNumber(d.Day.ToString(), 2)}";
            #region query table
            string cmd = null;
            switch (DatabaseType)
            {
                default:
                    // The SQL Server check looks only at sys.tables of the connection's current
                    // database. The MySQL check matches the name in any schema, unlike
                    // CheckTableExist, which restricts it to cms.
                    cmd = $"Select 1 from sys.tables where name = @Name";
                    break;

                case DatabaseType.MySQL:
                    cmd = "SELECT 1 FROM information_schema.tables WHERE table_name = @Name";
                    break;
            }

            var resultTable = QueryCommand(cmd,
                new Dictionary<string, string>
                {
                    {"Name", tableName}
                });

            #endregion

            // Creation is attempted only when the lookup returned no row. The database argument is
            // forwarded so that "SelectCase" can take a separate creation path.
            if (resultTable.Rows.Count == 0)
            {
                switch (DatabaseType)
                {

                    default:CreateMSSQLTable(database, table, tableName, d); break;
 
                    case DatabaseType.MySQL: CreateMySQLTable(database, table, tableName, d); break;
                }
            }

            switch (DatabaseType)
            {
                // MySQL names are prefixed with the cms schema. SQL Server names stay unqualified,
                // so they resolve in the connection's current database.
                case DatabaseType.MSSQL: return tableName;
                case DatabaseType.MySQL: return $"cms.{tableName}";
                default: return tableName;
            }
        }

        /// <summary>
        /// Creates SQL Server day tables through stored procedures. A "SelectCase" database uses
        /// its own procedure with the precomputed tableName. Otherwise the name is rebuilt from
        /// dateTime in the same Year_MM_DD form, so it matches what FindDatabaseTableName checked.
        /// Asking for "Transaction" creates five day tables together (Transaction,
        /// TransactionException, TransactionItem, TransactionParsedLog and TransactionTag). Each of
        /// the other four names creates only itself, and any unlisted name sends nothing.
        /// </summary>
        void CreateMSSQLTable(string database, string table, string tableName, DateTime dateTime)
        {
            if (database == "SelectCase")
            {
                ExcuteCommand(
                    "[PTS_SelectedCase].[dbo].sp_create_extension_selectCase_table @TableName, @Table",
                    new Dictionary<string, string>
                    {
                        {"TableName", tableName},
                        {"Table", table}
                    });
            }
            else
            {
                switch (table)
                {
                    case "Transaction":
                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "Transaction", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"Transaction"}'");

                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionException", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionException"}'");

                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionItem", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionItem"}'");

                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionParsedLog", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionParsedLog"}'");

                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionTag", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionTag"}'");
                        break;
                    case "TransactionException":
                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionException", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionException"}'");
                        break;
                    case "TransactionItem":
                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionItem", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionItem"}'");
                        break;
                    case "TransactionParsedLog":
                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionParsedLog", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionParsedLog"}'");
                        break;

                    case "TransactionTag":
                        ExcuteCommand(
                            $"sp_create_extension_table '{string.Format("{0}_{1}_{2}_{3}", "TransactionTag", dateTime.Year, Utility.AddZeroToNumber(dateTime.Month.ToString(), 2), Utility.AddZeroToNumber(dateTime.Day.ToString(), 2))}', '{"TransactionTag"}'");
                        break;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Only the table name "event" leads to a statement: CREATE TABLE ... LIKE cms.event, which
        /// copies the column and index definitions of cms.event into the new day table. Any other
        /// input sends no statement.
        /// </summary>
        void CreateMySQLTable(string database, string table, string tableName, DateTime dateTime)
        {
            if (database == "SelectCase") { }
            else
            {
                switch (table)
                {
                    case "event":
                        ExcuteCommand(
                            $"CREATE TABLE cms.{table}_{dateTime.Year}_{Utility.AddZeroToNumber(dateTime.Month.ToString(), 2)}_{Utility.AddZeroToNumber(dateTime.Day.ToString(), 2)} LIKE cms.event;");
                        break;
                    default:
                        return;
                }
            }
        }

        public void ListMSSQLSystemTable()
        {
        }

        /// <summary>
        /// Rebuilds _databases. On SQL Server it lists the databases matching 'tran_%' and then
        /// reads each one's base tables. In that pattern the underscore is a one-character
        /// wildcard, so trans_1970_01 matches as tran + s + the rest. On MySQL a single
        /// INFORMATION_SCHEMA query returns one row per table for the cms schema and for schemas
        /// like 'trans_%', and those rows are grouped by schema.
        /// </summary>
        private void ReadAvailableDatabase()
        {
            // Clearing first keeps repeated calls from throwing, because the SQL Server branch
            // uses Dictionary.Add, which rejects an existing key.
            _databases.Clear();

            string cmd = string.Empty;

            #region select database

            switch (DatabaseType)
            {
                default:
                    cmd = "SELECT name FROM master..sysdatabases where name like 'tran_%'";

                    break;
                case DatabaseType.MySQL:
                    cmd =
                        "select TABLE_SCHEMA, TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_SCHEMA = 'cms' or TABLE_SCHEMA like 'trans_%';";

                    break;
            }

            var databases = QueryCommand(cmd);

            #endregion

            #region get table name

            foreach (DataRow database in databases.Rows)
            {
                switch (DatabaseType)
                {
                    default:
                        // The three-part INFORMATION_SCHEMA name reads another database's tables
                        // without switching the connection's database, and the TABLE_TYPE filter
                        // leaves views out.
                        var tableCmd = string.Format("SELECT * FROM [{0}].INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'", database["name"]);
                        var tables = QueryCommand(tableCmd);
                        _databases.Add(database["name"].ToString(),
                            tables.Rows.Cast<DataRow>().Select(tb => tb["TABLE_NAME"].ToString()).ToList());
                        break;
                    case DatabaseType.MySQL:
                        // MySQL returns one row per table, so the list is created on a schema's
                        // first row and appended to on every later row.
                        if (!_databases.ContainsKey(database["TABLE_SCHEMA"].ToString()))
                        {
                            _databases.Add(database["TABLE_SCHEMA"].ToString(), new List<string> { database["TABLE_NAME"].ToString() });
                        }
                        else
                        {
                            _databases[database["TABLE_SCHEMA"].ToString()].Add(database["TABLE_NAME"].ToString());
                        }

                        break;
                }

            }

            #endregion
        }

        /// <summary>
        /// Dispatches on DatabaseType to the engine-specific executor. A value outside the three
        /// listed ones sends nothing.
        /// </summary>
        public void ExcuteCommand(string sql, Dictionary<string, string> parameters = null)
        {
            switch (DatabaseType)
            {

                case DatabaseType.MySQL: ExcuteMySQL(sql, parameters); break;
                case DatabaseType.MSSQL: ExcuteMSSQL(sql, parameters); break;
                case DatabaseType.SQLite: ExcuteSQLite(sql, parameters); break;
            }
        }

        /// <summary>
        /// Returns null when DatabaseType is none of the three engines, so callers that read Rows
        /// on the result would fail.
        /// </summary>
        public DataTable QueryCommand(string sql, Dictionary<string, string> parameters = null)
        {
            switch (DatabaseType)
            {
                case DatabaseType.MSSQL: return QueryMSSQL(sql, parameters);
                case DatabaseType.MySQL: return QueryMySQL(sql, parameters);
                case DatabaseType.SQLite: return QuerySQLite(sql, parameters);
            }

            return null;
        }

        #region Query

        /// <summary>
        /// Each value is passed as a string, so SqlClient gives the parameter a string type, and
        /// any comparison with a non-text column depends on conversion by the server.
        /// </summary>
        private void ExcuteMSSQL(string sql, Dictionary<string, string> parameters = null)
        {
            using (var command = new SqlCommand(sql, SqlConnection))
            {
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(new SqlParameter(parameter.Key, parameter.Value));
                    }
                }
                command.CommandTimeout = CommandTimeout;
                command.ExecuteNonQuery();
                command.Dispose();

                SqlConnection.ClearPool(SqlConnection);
                GC.Collect();
            }

        }

        /// <summary>
        /// Load runs only when the reader has rows. An empty result therefore comes back as a
        /// DataTable with no columns, so callers must check Rows.Count before reading a column by
        /// name.
        /// </summary>
        private DataTable QueryMSSQL(string sql, Dictionary<string, string> parameters = null)
        {
            _result = new DataTable();
            using (var command = new SqlCommand(sql, SqlConnection))
            {
                command.CommandTimeout = CommandTimeout;
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(new SqlParameter(parameter.Key, parameter.Value));
                    }
                }

                using (var reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                        _result.Load(reader);
                    reader.Close();
                    command.Dispose();
                    SqlConnection.ClearPool(SqlConnection);
                    GC.Collect();
                    return _result;
                }
            }
        }

        /// <summary>
        /// Rewrites SQL Server syntax for MySQL: it removes the NOLOCK hint, quotes [Index] with
        /// backticks and then strips all remaining brackets. The [Index] replacement must come
        /// before the bracket stripping, or it would end up as a bare Index.
        /// </summary>
        private void ExcuteMySQL(string sql, Dictionary<string, string> parameters = null)
        {
            sql = sql.Replace("WITH (NOLOCK)", string.Empty);
            sql = sql.Replace("[Index]", "`Index`");
            sql = sql.Replace("[", string.Empty);
            sql = sql.Replace("]", string.Empty);
            using (var command = new MySqlCommand(sql, MySqlConnection))
            {
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(new MySqlParameter(parameter.Key, parameter.Value));
                    }
                }
                command.CommandTimeout = CommandTimeout;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Applies the same hint and bracket stripping but has no [Index] rewrite, and it then
        /// lowercases the whole statement, including any quoted literal embedded in the text.
        /// </summary>
        private DataTable QueryMySQL(string sql, Dictionary<string, string> parameters = null)
        {
            sql = sql.Replace("WITH (NOLOCK)", string.Empty);
            sql = sql.Replace("[", string.Empty);
            sql = sql.Replace("]", string.Empty);
            sql = sql.ToLower();
            _result = new DataTable();

            // Every semicolon in the statement is removed, including any inside literals, so the
            // query stays a single statement between the two SET commands. The query runs under
            // READ UNCOMMITTED, which stands in for the removed NOLOCK hint, and the session is
            // set back to REPEATABLE READ afterwards.
            string wrapper =
                $"SET SESSION TRANSACTION ISOLATION LEVEL READ UNCOMMITTED;{sql.Replace(";", string.Empty)};SET SESSION TRANSACTION ISOLATION LEVEL REPEATABLE READ;";
            using (var command = new MySqlCommand(wrapper, MySqlConnection))
            {
                command.CommandTimeout = CommandTimeout;
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        command.Parameters.Add(new MySqlParameter(parameter.Key, parameter.Value));
                    }
                }

                using (var reader = command.ExecuteReader())
                {
                    // Unlike QueryMSSQL, this loads even when there are no rows, so whatever
                    // schema the reader reports is copied into the table.
                    _result.Load(reader);
                }
            }
            return _result;
        }

        /// <summary>
        /// Clears only the rows of the current shared table, which is the same instance the last
        /// query returned to its caller.
        /// </summary>
        public void DisposeDataTable()
        {
            _result.Clear();
        }

        #endregion

        #region SQLite Operation

        /// <summary>
        /// Opens the connection only when it is not already open and closes it after the statement,
        /// so no SQLite connection stays open between calls.
        /// </summary>
        private void ExcuteSQLite(string sql, Dictionary<string, string> parameters = null)
        {
            var connection = ConnectionSQLite;
            {
                if (connection.State != ConnectionState.Open) connection.Open();
                var queryCommand = connection.CreateCommand();
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        queryCommand.Parameters.Add(new SQLiteParameter(parameter.Key, parameter.Value));
                    }
                }
                queryCommand.CommandText = sql;
                queryCommand.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// Loads the reader even when it has no rows, then closes the connection and returns the
        /// shared result table.
        /// </summary>
        private DataTable QuerySQLite(string sql, Dictionary<string, string> parameters = null)
        {
            _result = new DataTable();
            var connection = ConnectionSQLite;
            {
                if (connection.State != ConnectionState.Open) connection.Open();
                var queryCommand = connection.CreateCommand();
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                    {
                        queryCommand.Parameters.Add(new SQLiteParameter(parameter.Key, parameter.Value));
                    }
                }
                queryCommand.CommandText = sql;
                var reader = queryCommand.ExecuteReader();
                _result.Load(reader);
                connection.Close();
                return _result;
            }
        }

        #endregion

        #region SQL Command
        public DataTable QueryCommandByDuration(string sql, string startTime, string endTime, string[] tables, Dictionary<string, string> parameters = null, string orderBy = null, string groupBy = null, string columns = null)
        {
            switch (DatabaseType)
            {
                case DatabaseType.MSSQL: return QueryByDuration(sql, Convert.ToDouble(startTime), Convert.ToDouble(endTime), tables,parameters, orderBy, groupBy, columns);

     
                default: return QueryByDuration(sql, Convert.ToDouble(startTime), Convert.ToDouble(endTime), tables,parameters, orderBy, groupBy, columns);

                case DatabaseType.SQLite: return QuerySQLite(sql.Replace("[TABLE_DATABASE]", string.Empty).Replace("[TABLE_MARK]", string.Empty).Replace("WITH (NOLOCK)", string.Empty), parameters);
            }
        }

        /// <summary>
        /// Builds one SELECT per calendar day from the sql template by replacing [TABLE_MARK] with
        /// the day mark and [TABLE_DATABASE] with the database prefix. The prefix is empty or cms.
        /// for the live database, and the trans_YYYY_MM database (with [dbo]. on SQL Server) for an
        /// archive. A day whose tables exist in neither place is skipped. The joined query,
        /// optionally grouped and ordered, runs once.
        /// </summary>
        private DataTable QueryByDuration(string sql, double startUtcTime, double endUtcTime,
            string[] tables, Dictionary<string, string> parameters = null, string orderBy = null, string groupBy = null, string columns = null)
        {
            // Refreshes _databases on each call so that archive databases created since the last
            // call are visible.
            ReadAvailableDatabase();
            var result = new DataTable();
            var startTime = ConvertIntDatetime((ulong)startUtcTime);
            var endTime = ConvertIntDatetime((ulong)endUtcTime);
            // DayDifference subtracts end from start and floors the result before taking its
            // absolute value, so any partial day rounds up. A range from 23:00 on one day to 01:00
            // on the next gives floor(-0.083) = -1, hence 1, and the loop visits both days.
            var dayRange = DayDifference(startTime, endTime);
            // Within one calendar day the same rounding would give 1 and also visit the following
            // day, so the range is reset to 0 here.
            if (startTime.Year == endTime.Year && startTime.Month == endTime.Month && startTime.Day == endTime.Day)
                dayRange = 0;
            var queryCommand = string.Empty;
            for (int i = 0; i <= dayRange; i++)
            {
                var date = startTime.AddDays(i);
                var mark = $"_{date.Year}_{Utility.AddZeroToNumber(date.Month.ToString(), 2)}_{Utility.AddZeroToNumber(date.Day.ToString(), 2)}";
                // The live tables are used only when every table in the family exists for that
                // day. Otherwise the monthly archive is tried, and it must hold all of them too.
                if (!CheckTableExist(tables, mark))
                {
                    var database = $"trans_{date.Year}_{Utility.AddZeroToNumber(date.Month.ToString(), 2)}";
                    if(_databases.ContainsKey(database))
                    {
                        if (CheckHistoryTableExist(_databases[database], tables, mark))
                        {
                            switch (DatabaseType)
                            {
                                default:
                                    if (!string.IsNullOrEmpty(queryCommand))
                                        queryCommand += " UNION ";
                                    // SQL Server joins the days with UNION, which removes rows
                                    // duplicated across days, while MySQL uses UNION ALL, which
                                    // keeps them.
                                    queryCommand += sql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", $"[{database}].[dbo].");
                                    break;
                                case DatabaseType.MySQL:
                                    if (!string.IsNullOrEmpty(queryCommand))
                                        queryCommand += " UNION ALL ";
                                    queryCommand += sql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", $"{database}.");
                                    break;
                            }

                        }
                    }
                  
                }
                else
                {
                    switch (DatabaseType)
                    {
                        default:
                            if (!string.IsNullOrEmpty(queryCommand))
                                queryCommand += " UNION ";
                            queryCommand += sql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", string.Empty);
                            break;
                        case DatabaseType.MySQL:
                            if (!string.IsNullOrEmpty(queryCommand))
                                queryCommand += " UNION ALL ";
                            queryCommand += sql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", "cms.");
                            break;
                    }


                }

            }
            // When no day matched, no query is sent and an empty, column-less table is returned.
            if (string.IsNullOrEmpty(queryCommand)) return result;
            
            // The union becomes derived table x only when both groupBy and columns are given; with
            // either one missing, grouping is skipped.
            if (!string.IsNullOrEmpty(groupBy) && !string.IsNullOrEmpty(columns))
                queryCommand = $" select {columns} from ({queryCommand}) x group by  {groupBy}";

            // ORDER BY is appended after the whole union, or after the grouped wrapper, so it
            // sorts the combined rows rather than each day's rows.
            if (!string.IsNullOrEmpty(orderBy)) queryCommand = $"{queryCommand} order by {orderBy}";

            switch (DatabaseType)
            {

                default: result = QueryMSSQL(queryCommand, parameters); break;
                case DatabaseType.MySQL: result = QueryMySQL(queryCommand, parameters); break;
            }
         return result;
        }

        public SearchResultWithTotal QueryCommandByPageSizeDuration(string totalSql, string sql, string sortCmd, ushort currentPage, ushort pageSize,
            string startUtcTime, string endUtcTime, string[] tables, Dictionary<string, string> parameters = null, string columns = "*", string totalColumns = null) =>
                QueryByPageSizeDuration(totalSql, sql, sortCmd, currentPage, pageSize, Convert.ToDouble(startUtcTime), Convert.ToDouble(endUtcTime), tables, parameters, columns, totalColumns);


        /// <summary>
        /// Selects the days the same way as QueryByDuration but builds two parallel unions: one
        /// from totalSql for counting and one from mainSql for the rows. There is no
        /// same-calendar-day reset here, so a range within one day gives a dayRange of 1 and the
        /// following day's tables are also visited when they exist.
        /// </summary>
        private SearchResultWithTotal QueryByPageSizeDuration(string totalSql, string mainSql, string sortCmd, ushort currentPage, ushort pageSize,
          double startUtcTime, double endUtcTime, string[] tables, Dictionary<string, string> parameters = null, string columns = "*", string totalColumns = null)

        {
            ReadAvailableDatabase();
            var result = new SearchResultWithTotal { Records = new DataTable() };
            var startTime = ConvertIntDatetime((ulong)startUtcTime);
            var endTime = ConvertIntDatetime((ulong)endUtcTime);
            var dayRange = DayDifference(startTime, endTime);
            var queryCommand = string.Empty;
            var queryDataCommand = string.Empty;
            for (var i = 0; i <= dayRange; i++)
            {
                var date = startTime.AddDays(i);
                var mark = $"_{date.Year}_{Utility.AddZeroToNumber(date.Month.ToString(), 2)}_{Utility.AddZeroToNumber(date.Day.ToString(), 2)}";
                if (!CheckTableExist(tables, mark))
                {
                    var database = $"trans_{date.Year}_{Utility.AddZeroToNumber(date.Month.ToString(), 2)}";
                    if (_databases.ContainsKey(database))
                    {
                        if (CheckHistoryTableExist(_databases[database], tables, mark))
                        {
                            switch (DatabaseType)
                            {
                                case DatabaseType.MySQL:
                                    if (!string.IsNullOrEmpty(queryCommand))
                                    {
                                        queryCommand += " UNION ALL ";
                                        queryDataCommand += " UNION ALL ";
                                    }
                                    queryCommand += totalSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", $"{database}.");
                                    queryDataCommand += mainSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", $"{database}.");
                                    break;
                                default:
                                    if (!string.IsNullOrEmpty(queryCommand))
                                    {
                                        queryCommand += " UNION ";
                                        queryDataCommand += " UNION ";
                                    }
                                    queryCommand += totalSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", $"[{database}].[dbo].");
                                    queryDataCommand += mainSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", $"[{database}].[dbo].");
                                    break;
                            }

                        }
                    }
                    
                }
                else
                {
                    switch (DatabaseType)
                    {
                        case DatabaseType.MySQL:
                            if (!string.IsNullOrEmpty(queryCommand))
                            {
                                queryCommand += " UNION ALL ";
                                queryDataCommand += " UNION ALL ";
                            }
                            queryCommand += totalSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", "cms.");
                            queryDataCommand += mainSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", "cms.");
                            break;
                        default:
                            if (!string.IsNullOrEmpty(queryCommand))
                            {
                                queryCommand += " UNION ";
                                queryDataCommand += " UNION ";
                            }
                            queryCommand += totalSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", string.Empty);
                            queryDataCommand += mainSql.Replace("[TABLE_MARK]", mark).Replace("[TABLE_DATABASE]", string.Empty);
                            break;
                    }
                    
                }

            }
            if (string.IsNullOrEmpty(queryCommand)) return result;

            // A pageSize of 0 returns every row and sets Total to the row count, without running
            // the count query.
            if (pageSize == 0)
            {
                result.Records = QueryCommand(queryDataCommand, parameters);
                result.Total = (ulong)result.Records.Rows.Count;
                return result;
            }
            // Counts over the total union. With no totalColumns this is COUNT(columns), which
            // defaults to COUNT(*); COUNT of a named column skips NULLs.
            var resultTotal = QueryCommand(
            $"select Count({totalColumns ?? columns}) as Total from ({queryCommand}) a", parameters);
            if (resultTotal.Rows.Count == 0) return result;

            var total = Convert.ToInt64(resultTotal.Rows[0]["Total"].ToString());
            // When the count is zero, the result keeps its empty Records and default Total, and no
            // page query runs.
            if (total == 0) return result;
            result.Total = (ulong)total;

            string dataCommand = string.Empty;
            switch (DatabaseType)
            {

                // MySQL pages with LIMIT offset,count, while SQL Server numbers the rows with
                // ROW_NUMBER and filters a window. Both wrap the data union as derived table a.
                case DatabaseType.MySQL: dataCommand = DatabaseMySQLCommandBuilder(pageSize, currentPage, sortCmd, columns, $"({queryDataCommand})", "", "");
                    result.Records = QueryCommand(dataCommand, parameters);
                    break;

                default: dataCommand = DatabaseMSSQLCommandBuilder(pageSize, currentPage, sortCmd, columns, $"({queryDataCommand})", "", "");
                    result.Records = QueryCommand(dataCommand, parameters);
                    break;
            }

            return result;
        }


        private SearchResultWithTotal QuerySQLiteByPageSizeDuration()
        {
            return null;
        }


        /// <summary>
        /// Sends one existence query per base name with the mark appended and returns false at the
        /// first one missing. An empty array returns true without any query, and on MySQL only the
        /// cms schema is searched.
        /// </summary>
        public bool CheckTableExist(string[] tableNames, string mark)
        {
            foreach (var tableName in tableNames)
            {

                string cmd = null;

                switch (DatabaseType)
                {
                    default:
                        cmd = $"Select 1 from sys.tables where name = @Name";
                        break;
                    case DatabaseType.MySQL:
                        cmd = "SELECT 1 FROM information_schema.tables WHERE TABLE_SCHEMA = 'cms' and TABLE_NAME = @Name";
                        break;
                }


                var resultTable = QueryCommand(cmd,
                    new Dictionary<string, string>
                    {
                        {"Name", $"{tableName}{mark}" }
                    });

                if (resultTable.Rows.Count == 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks against the cached table list rather than the server. A name counts as present
        /// either as given or with its base lowercased; the mark holds only digits and underscores,
        /// so lowercasing does not change it.
        /// </summary>
        private static bool CheckHistoryTableExist(List<string> tables, string[] tableNames, string mark)
        {
            foreach (var tableName in tableNames)
            {

                if (tables.Contains($"{tableName}{mark}") || tables.Contains($"{tableName.ToLower()}{mark}")) continue;
                return false;

            }

            return true;
        }

        private DataTable QuerySQLiteByDuration(string sql, double startUtcTime, double endUtcTime, string[] tables)

        {

            return null;
        }

        #endregion

        #region Utility

        /// <summary>
        /// Absolute difference in whole calendar months, counting 12 per year of difference. For
        /// example, 1970-11 and 1971-02 give |11 - 2 + 12 * (1970 - 1971)| = 3.
        /// </summary>
        private static int MonthDifference(DateTime lValue, DateTime rValue)
        {
            return Math.Abs(lValue.Month - rValue.Month + 12 * (lValue.Year - rValue.Year));
        }

        /// <summary>
        /// Because Floor is applied before Abs, any partial day rounds up when lValue is earlier
        /// than rValue. For example, start minus end of -2.5 days floors to -3 and yields 3.
        /// Results beyond Int16 range make Convert.ToInt16 throw OverflowException.
        /// </summary>
        private static int DayDifference(DateTime lValue, DateTime rValue)
        {
            return Convert.ToInt16(Math.Abs(Math.Floor(new TimeSpan(lValue.Ticks - rValue.Ticks).TotalDays)));
        }


        /// <summary>
        /// Adds the milliseconds to the 1970 base. A value that would pass DateTime.MaxValue makes
        /// AddMilliseconds throw ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ConvertIntDatetime(ulong utc)
        {
            return _datetime1970.AddMilliseconds(utc);
        }

        public DateTime ConvertIntDatetime(string utc)
        {
            var d = Convert.ToDouble(utc);
            return ConvertIntDatetime((ulong)d);
        }

        /// <summary>
        /// Returns the first and last whole second of the calendar day containing utc. For example,
        /// "90000000", which is 01:00 on 1970-01-02, gives StartTime 86400000 and EndTime
        /// 172799000. The final 999 ms of the day fall outside EndTime.
        /// </summary>
        public Dictionary<string, ulong> FindDayRange(string utc)
        {
            var r = ConvertIntDatetime(utc);
            var start = ToUtc(new DateTime(r.Year, r.Month, r.Day, 0, 0, 0));
            var end = ToUtc(new DateTime(r.Year, r.Month, r.Day, 23, 59, 59));
            var result = new Dictionary<string, ulong>
            {
                {"StartTime", start},
                {"EndTime", end}
            };
            return result;
        }

        /// <summary>
        /// Fractional milliseconds are dropped by the cast to ulong.
        /// </summary>
        public ulong ToUtc(DateTime dateTime)
        {
            try
            {
                return (ulong)(dateTime - _datetime1970).TotalMilliseconds;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        #endregion

        #region DatabaseType Specific

        /// <summary>
        /// Pages are numbered from 1. For currentPage 3 and pageSize 20, startRow = 2*20+1 = 41 and
        /// endRow = 60, inclusive. filterCmd follows "where (1=1)", so it must begin with its own
        /// AND, and the source is aliased a.
        /// </summary>
        public string DatabaseMSSQLCommandBuilder(int pageSize, int currentPage, string sortCmd, string columnsCmd,
            string tablesCmd, string filterCmd, string groupCmd)
        {

            var commandWithRow = "select " + columnsCmd + ",ROW_NUMBER() OVER(ORDER BY " + sortCmd +
                                    ") as TempSerialx from " + tablesCmd + " a  where (1=1) " + filterCmd;

            var startRow = (currentPage - 1) * pageSize + 1;
            var endRow = startRow - 1 + pageSize;
            var result = "select * from( " + commandWithRow + " ) tmp where  (tmp.TempSerialx>=" + startRow +
                            " )  and  (tmp.TempSerialx<=" + endRow + "  ) ";

            return result;
        }

        /// <summary>
        /// For currentPage 3 and pageSize 20 the offset is 40, giving LIMIT 40,20. As in the SQL
        /// Server builder, filterCmd follows "where (1=1)".
        /// </summary>
        public string DatabaseMySQLCommandBuilder(int pageSize, int currentPage, string sortCmd, string columnsCmd,
            string tablesCmd, string filterCmd, string groupCmd)
        {
            var startRow = (currentPage - 1) * pageSize;
            var endRow = startRow + pageSize - 1;
            var result =
                $"select {columnsCmd} from {tablesCmd} a where (1=1) {filterCmd} order by {sortCmd} limit {startRow},{pageSize}";

            return result;
        }
        #endregion

        /// <summary>
        /// Uses the last five characters of a fresh GUID string as the check number.
        /// </summary>
        public string CreateId(string startTime)
        {
            var guid = Guid.NewGuid().ToString();
            return CreateId(startTime, guid.Substring(guid.Length - 5));
        }

        /// <summary>
        /// Produces the start time as yyyyMMddHHmmssfff, then checkNo, then the last five
        /// characters of a second GUID, joined by hyphens. For example, startTime "0" gives
        /// 19700101000000000-&lt;checkNo&gt;-&lt;five hex characters&gt;.
        /// </summary>
        public string CreateId(string startTime, string checkNo)
        {
            var guid = Guid.NewGuid().ToString();

            var result = ConvertIntDatetime(startTime);

            return $"{result.ToString("yyyyMMddHHmmssfff")}-{checkNo}-{guid.Substring(guid.Length - 5)}";
        }


    }
}
