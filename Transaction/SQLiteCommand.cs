/*
 * Serves a SQLite event database: Start opens a write connection and prepares a query connection
 * that is opened later, Command checks each request and runs it, and Stop closes both connections.
 * AddEvent requests go to an add service on the write connection, with a table repair attempted
 * when the error text points to a damaged table. The two read methods go through
 * ExcuteEventManager on the query connection, which is probed and reopened as needed. Every reply
 * is a Result XML string whose status attribute carries the outcome, except Start's failure reply,
 * which is the bare exception message. The _isRuning flag lets Stop turn away later commands with
 * 504.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Xml;
using DataResource;
using EventTransaction;

namespace Transaction
{
    /// <summary>
    /// Log supplies WriteLog and the LogDatabaseType and LogType settings that Start fills before
    /// its first log entry.
    /// </summary>
    public class SQLiteCommand : Log
    {
        public SQLiteCommand()
        {

        }

        private const DatabaseType DatabaseType = DataResource.DatabaseType.SQLite;

        /// <summary>
        /// Bound to the write connection; used only to run repair statements after a failed add.
        /// </summary>
        private DataResourceWorker _dataWorker;

        private readonly System.Timers.Timer _timer = new System.Timers.Timer(1000*3600*24);

        /// <summary>
        /// Query connection; Start creates it but leaves it closed until OpenQueryConnection opens
        /// it.
        /// </summary>
        private SQLiteConnection _qryConnSQLite;

        private ulong countAdd = 0;
        private ulong countAdd1 = 0;
        private string cmdId;
        /// <summary>
        /// Query and add services; the query one is rebuilt on each OpenQueryConnection call, the
        /// add one is built in Start.
        /// </summary>
        private SQLiteDataService _targetForQry;
        private SQLiteDataService _targetForAdd;
        private SQLiteConnection _connSql;
        private SmartCareRepository _smartCareRepository;

        private int _maxCount = 10000;
        /// <summary>
        /// Set by Start and cleared as the first step of Stop, so Command calls made during or
        /// after Stop get status 504.
        /// </summary>
        private bool _isRuning = true;

        /// <summary>
        /// Ignores its argument: every connection here is built from the static ConnString.
        /// </summary>
        public void ConnectionString(string connString)
        {

        }

        public void MaxQueueNumber(int max)
        {
            _maxCount = max;
        }

        public string Start()
        {
            // Set before the first WriteLog call so that call already sees them.
            LogDatabaseType = DatabaseType;
            LogType = "Command";
            _isRuning = true;
            WriteLog("DB Server Start", "Note");
            try
            {
                _connSql = new SQLiteConnection(ConnString);
                var workerService = new SQLiteDataService
                {
                    DatabaseType = DatabaseType,
                    SQLiteConnection = _connSql
                };
                // The data worker is created before the connection is opened; it holds the same
                // connection object, so the Open that follows applies to it as well.
                _dataWorker = workerService.CreateDataResourceWorker();
                if (_connSql.State != ConnectionState.Open) _connSql.Open();
                // Only created here; opening waits for the first read request.
                _qryConnSQLite = new SQLiteConnection(ConnString);
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Start Fail - {0}", ex.Message), "Error");
                // This failure reply is the raw exception message, not a Result XML string.
                return ex.Message;
            }

            // The add service writes on the write connection, which AddEvent opens before each add.
            try
            {
                _targetForAdd = new SQLiteDataService
                {
                    DatabaseType = DatabaseType,
                    SQLiteConnection = _connSql
                };
            }
            catch (Exception)
            {
                // The retry reopens the write connection and binds the add service to it.
                try
                {
                    System.Threading.Thread.Sleep(2000);
                    _connSql = new SQLiteConnection(ConnString);
                    if (_connSql.State != ConnectionState.Open) _connSql.Open();
                    _targetForAdd = new SQLiteDataService
                    {
                        DatabaseType = DatabaseType,
                        SQLiteConnection = _connSql
                    };
                }
                catch (Exception ex1)
                {
                    WriteLog(string.Format("OpenQueryConnection Fail - {0}", ex1.Message), "Error");
                }
            }

            // Returned even when the add-service retry above logged a failure.
            return "<Result status=\"200\"  type=\"SQLite COMMAND\">OK</Result>";
        }

        public string Stop()
        {
            // Cleared before closing, so any Command call from here on returns 504.
            _isRuning = false;
            var r = "<Result status=\"200\">OK</Result>";
            WriteLog("DB Server Stop", "Note");
            try
            {
                // Closes and clears the pool once a second until the write connection reports
                // Closed; if Start never created it, the null reference throws and the catch turns
                // it into a 500 reply.
                while (_connSql.State != ConnectionState.Closed)
                {
                    _connSql.Close();
                    SQLiteConnection.ClearPool(_connSql);
                    System.Threading.Thread.Sleep(1000);
                }
                _connSql.Dispose();
                // Same wait loop for the query connection, but without clearing the pool.
                while (_qryConnSQLite.State != ConnectionState.Closed)
                {
                    _qryConnSQLite.Close();
                    System.Threading.Thread.Sleep(1000);
                }
                _qryConnSQLite.Dispose();
            }
            catch (Exception ex)
            {
                r = "<Result status=\"500\">" + ex.Message + "</Result>";
                WriteLog(string.Format("Stop Fail - {0}", ex.Message), "Error");
            }
            GC.Collect();
            return r;
        }

        /// <summary>
        /// Returns "200" on success, and Command compares against that exact string. With forceOpen
        /// set, a connection that already reports Open is closed and reopened.
        /// </summary>
        public string OpenQueryConnection(bool forceOpen = false)
        {
            var status = "200";
            try
            {
                if (_qryConnSQLite.State != ConnectionState.Open || forceOpen)
                {
                    _qryConnSQLite.Close();
                    _qryConnSQLite.Open();
                }
                // A new query service is built on every call, even when the connection was already
                // open, so its cached workers start fresh.
                _targetForQry = new SQLiteDataService
                {
                    DatabaseType = DatabaseType,
                    SQLiteConnection = _qryConnSQLite
                };
            }
            catch (Exception)
            {
                // Waits 2 s, then disposes the connection object and replaces it entirely. Returns
                // the exception message instead of "200" if this attempt also fails.
                try
                {
                    System.Threading.Thread.Sleep(2000);
                    _qryConnSQLite.Dispose();
                    _qryConnSQLite = new SQLiteConnection(ConnString);
                    if (_qryConnSQLite.State != ConnectionState.Open) _qryConnSQLite.Open();
                    _targetForQry = new SQLiteDataService
                    {
                        DatabaseType = DatabaseType,
                        SQLiteConnection = _qryConnSQLite
                    };
                }
                catch (Exception ex1)
                {
                    status = ex1.Message;
                    WriteLog(string.Format("OpenQueryConnection Fail - {0}", ex1.Message), "Error");
                }
            }
            return status;
        }

        /// <summary>
        /// Answers with a Result XML string; the status codes used are 200, 500, 501, 502, 504, 505
        /// and 511. r starts as the marker "200" and holds an error message once a step fails,
        /// which the tail wraps into a 500 reply.
        /// </summary>
        public string Command(string method, int channel, string data)
        {
            if (!_isRuning)
            {
                return "<Result status=\"504\">Object Closeing</Result>";
            }

            var r = "200";
            var beginTime = DateTime.Now;

            // Empty data for either read method is refused with 501 before any connection is
            // touched.
            switch (method)
            {
                case "ReadEventByCondition":
                case "ReadEventPartByCondition":
                    if (string.IsNullOrEmpty(data))
                        return "<Result status=\"501\">NO_DATA</Result>";
                    break;
            }
            if (method == "AddEvent")
            {
                // Channels outside 1 to 64 get 502, so channel 0 or 65 is refused before the data
                // is checked.
                if (channel < 1 || channel > 64)
                {
                    return "<Result status=\"502\">Channel Number Error</Result>";
                }
                if (string.IsNullOrEmpty(data))
                {
                    return "<Result status=\"501\">NO_DATA</Result>";
                }

                // r still holds "200" here, so this block always runs.
                if (r == "200")
                {
                    try
                    {
                        try
                        {
                            // Reopens the write connection if anything closed it, since each add
                            // needs it open; a failed open answers 500 with the exception message.
                            if (_connSql.State != ConnectionState.Open) _connSql.Open();
                        }
                        catch (Exception ex1)
                        {
                            WriteLog(string.Format("Open connection error - {0}", ex1.Message), "Note");
                            return "<Result status=\"500\">" + ex1.Message + "</Result>";
                        }

                        try
                        {
                            var rootDoc = new XmlDocument();
                            try
                            {
                                // On a parse failure the error is logged and 511 returned, as for reads.
                                rootDoc.LoadXml(data);
                            }
                            catch (Exception ex)
                            {
                                WriteLog(
                                    string.Format(
                                        "Error:5 WorkerDoWork incorrect format XML with \r\n {0}  \r\n  - {1} ",
                                        data, ex.Message), "Error");
                                return "<Result status=\"511\">Error Xml format</Result>";
                            }

                            // The add service was bound to the write connection in Start, so it
                            // works on the connection checked above.
                            var result = _targetForAdd.CreateEvent(rootDoc);
                            // The add worker reports success as the exact string "200 OK".
                            // Anything else is logged along with the raw data and answered as 500.
                            if (result != "200 OK")
                            {
                                r = result;
                                WriteLog(string.Format("Error:6 WorkerDoWork CreateTransaction Channel={0} - {1}",
                                    channel, result), "Error");
                                WriteLog(string.Format("====\r\n{0}\r\n====\r\n", data), "Error");

                                // Any of these three message fragments triggers a RepairTables
                                // call on the add service; its status is only logged, and r still
                                // carries the original error into the 500 reply.
                                if (result.IndexOf("marked as crashed and should be repaired") > -1 ||
                                    result.IndexOf("try to repair it") > -1 ||
                                    result.IndexOf("Incorrect file format") > -1)
                                {
                                    WriteLog(
                                        "WorkerDoWork - CreateTransaction try to repair tables.",
                                        "Error");
                                    var repairStatus = _targetForAdd.RepairTables();
                                    WriteLog(
                                        string.Format("WorkerDoWork - CreateTransaction repair status [{0}]", repairStatus),
                                        "Error");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteLog(
                                string.Format("Add Transaction Error:1 - channel{0} - {1}", channel, ex.Message),"Error");
                            // The same three fragments in a thrown exception instead run a repair
                            // statement for this channel's queue table through the data worker;
                            // for example, channel 7 targets commandqueue_7.
                            if (ex.Message.IndexOf("marked as crashed and should be repaired") > -1 ||
                                ex.Message.IndexOf("try to repair it") > -1 ||
                                ex.Message.IndexOf("Incorrect file format") > -1)
                            {
                                try
                                {
                                    WriteLog(string.Format("Add Transaction repair - Start to Repair commandqueue_{0}", channel),"Fixed");
                                    _dataWorker.ExcuteCommand(
                                        string.Format("repair table commandqueue_cms.commandqueue_{0} use_frm;", channel), null);
                                    WriteLog(string.Format("Add Transaction repair - Repair commandqueue_{0}", channel),"Fixed");
                                }
                                catch (Exception ex1)
                                {
                                    WriteLog(string.Format("Add Transaction repair - Repair commandqueue_{0} Fail - {1}", channel, ex1), "Error");
                                }
                            }
                            // Returned whether or not the repair ran or succeeded.
                            return "<Result status=\"505\">TABLE_ERROR</Result>";
                        }
                    }
                    catch (Exception ex)
                    {
                        r = ex.Message;
                        WriteLog(
                            string.Format("Add Transaction Error:4  channel{0} - {1} = {2}", channel, ex.Message,
                                data), "Error");
                    }
                }
            }
            else if (method == "ReadEventByCondition" || method == "ReadEventPartByCondition")
            {
                // A closed query connection is opened first; on the very first read this also
                // builds _targetForQry.
                if (_qryConnSQLite.State != ConnectionState.Open) r = OpenQueryConnection();
                try
                {
                    // Probes the Event table on the query connection. If the probe throws, the query
                    // connection is forcibly reopened.
                    _targetForQry.CreateDataResourceWorker().ExcuteCommand("select  1 from Event LIMIT 1", null);
                }
                catch (Exception)
                {
                    // A failed probe replaces r with the result of the forced reopen, so a
                    // successful reopen also clears an earlier open failure.
                    r = OpenQueryConnection(true);
                }

                if (r == "200")
                {
                    var rootDoc = new XmlDocument();
                    try
                    {
                        rootDoc.LoadXml(data);
                    }
                    catch (Exception)
                    {
                        WriteLog(string.Format("Error Xml format \r\n {0}  \r\n ", data), "Error");
                        return "<Result status=\"511\">Error Xml format</Result>";
                    }
                    // Read replies come back exactly as ExcuteEventManager produced them, without
                    // wrapping; a reply containing status="500" is logged together with the query.
                    var result = ExcuteEventManager(method, rootDoc);
                    if (result.IndexOf("status=\"500\"") > -1)
                    {
                        WriteLog(string.Format("Method= {0} , Query = {1}, Result = {2}", method, rootDoc.OuterXml, result),"Error");
                    }
                    return result;
                }

            }
            // Reached by an add that succeeded or failed, by a read whose connection could not be
            // opened, and by any other method name, which did no work and still gets 200. Example:
            // channel 5 taking 12.5 ms yields <Result status="200">5 - [12.5]</Result>.
            if (r == "200")
            {
                var elapsed = (DateTime.Now - beginTime).TotalMilliseconds;
                r = string.Format("<Result status=\"200\">{0} - [{1}]</Result>", channel, elapsed);
            }
            else
            {
                r = "<Result status=\"500\">" + r + "</Result>";
                WriteLog(string.Format("Methed [{0}]  -  {1}", method, r), "Error");
            }
            return r;
        }

        /// <summary>
        /// Command calls this only with the two read names, so it never reaches the default branch
        /// from there; any exception becomes a 500 Result carrying its message.
        /// </summary>
        private string ExcuteEventManager(string method, XmlDocument rootDoc)
        {
            try
            {

                switch (method)
                {
                    #region "Query"
                    case "ReadEventByCondition":
                        return _targetForQry.ReadEventByCondition(rootDoc);
                    case "ReadEventPartByCondition":
                        // The part-read returns an XmlDocument, so its OuterXml is sent back as
                        // the string reply.
                        return _targetForQry.ReadEventPartByCondition(rootDoc).OuterXml;
                    #endregion
                    default:
                        return "<Result status=\"200\">Can't find method.</Result>";
                }
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Methed [{0}] Execute Error -  {1}", method, ex.Message), "Error");
                return string.Format("<Result status=\"500\">{0}</Result>", ex.Message);
            }
        }

        /// <summary>
        /// Points to CMSDatabase.db in the folder of the executing assembly by removing the file
        /// name EventTransaction.dll from its path; if the assembly file has another name, nothing
        /// is removed and the database name is appended to the full path.
        /// </summary>
        private static readonly string ConnString = "Data source=" + Assembly.GetExecutingAssembly().Location.Replace("EventTransaction.dll", "") + "CMSDatabase.db;Version=3;New=False;Compress=True;";
    }
}
