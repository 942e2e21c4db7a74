/*
 * Serves as a string-command front end to SQL Server. Command takes a method name, a channel and a
 * text or XML payload, and returns a Result XML string. Start opens the main connection and its
 * DataResourceWorker, which AddTransaction uses to store payloads as 4000-character rows in a
 * per-channel CommandQueue table. The read, report, case and backup methods instead go through
 * DataService objects on a query connection or a select-case connection, each opened on first use.
 * Stop closes all three connections and makes Command refuse calls until Start runs again, and a
 * daily timer runs that Stop/Start cycle while the server is running. Most errors are logged
 * through the inherited WriteLog and returned as status codes rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Windows.Forms;
using System.Threading;
using DataResource;

namespace Transaction
{
    /// <summary>
    /// Inherits Log. Start sets Log's static LogDatabaseType and LogType before writing its first
    /// entry.
    /// </summary>
    public class MSSQLCommand : Log
    {
        #region Private Members

        // Default Connection DataResource           
        private static string _connString =
            "Data Source=(local)\\PTSEXPRESS;Initial Catalog=PTS;User ID=appuser; Connect Timeout=180; password=<password>;";

        /// <summary>
        /// Only _connString can be changed, through ConnectionString. This select-case string has
        /// no setter, so the select-case connection always uses it.
        /// </summary>
        private static string _selectCaseConnString =
            "Data Source=(local)\\PTSEXPRESS;Initial Catalog=PTS_SelectedCase;User ID=appuser; Connect Timeout=180; password=<password>;";

        private static readonly string LogFile = string.Format("{0}\\DB_Command.log", Application.StartupPath);
        private readonly DatabaseType _databaseType = DatabaseType.MSSQL;
        /// <summary>
        /// Upper bound on the rows in one channel's queue table. AddTransaction answers 503 once
        /// the count reaches it. Set through MaxQueueNumber.
        /// </summary>
        private int _maxCount = 50000;
        /// <summary>
        /// Interval of 1000*60*60*24 = 86,400,000 ms, i.e. once a day. Start arms it, and each tick
        /// recycles the server through TimerElapsed.
        /// </summary>
        private readonly System.Timers.Timer _timer = new System.Timers.Timer(1000 * 60 * 60 * 24);
        /// <summary>
        /// Gate for Command: after Stop it is false, and every call gets status 504 until Start
        /// sets it back.
        /// </summary>
        private bool _isRuning = true;
        /// <summary>
        /// Created by Start from the main connection. AddTransaction uses it for the queue count,
        /// the truncate and the inserts, and Stop sets it to null.
        /// </summary>
        private DataResourceWorker _dataWorker;
        private DataService _targetForQry;
        private DataService _targetForSelectCase;

        private SqlConnection _connMSSQL;
        /// <summary>
        /// Built at construction from the connection string current at that moment. Whenever this
        /// connection is not open, Command calls OpenQueryConnection, which replaces it with a new
        /// connection from the current _connString, including after Stop has disposed it.
        /// </summary>
        private SqlConnection _qryConn = new SqlConnection { ConnectionString = _connString };

        private SqlConnection _selectCaseConn = new SqlConnection { ConnectionString = _selectCaseConnString };

        #endregion

        #region Public Function
        //设置连接字符串信息
        public void ConnectionString(string connString)
        {
            // Affects only connections created afterwards, by Start or OpenQueryConnection.
            // Connections already built keep the old string. The field is static, so the change
            // applies to every instance.
            _connString = connString;
        }

        //设置队列的最大深度
        public void MaxQueueNumber(int max)
        {
            // There is no range check. With 0 or less, every AddTransaction whose count query
            // returns a row is refused with 503.
            _maxCount = max;
        }


        //启动DB Server
        public String Start()
        {
            // Sets the inherited static log settings before the first WriteLog call of this run.
            Log.LogDatabaseType = _databaseType;
            Log.LogType = "Command";
            _isRuning = true;
            WriteLog("DB Server Start", "Note");
            try
            {
                // Each Start builds a fresh connection and worker, so a timer-driven Stop/Start
                // cycle never reuses the connection Stop disposed.
                _connMSSQL = new SqlConnection { ConnectionString = _connString };
                var target = new DataService { DatabaseType = _databaseType, SqlConnection = _connMSSQL };
                _dataWorker = target.CreateDataResourceWorker();
                if (_connMSSQL.State != ConnectionState.Open) _connMSSQL.Open();
            }
            catch (Exception err)
            {
                WriteLog(String.Format("Start Fail - {0}", err.Message), "Error");
                // On failure the bare exception message is returned instead of a Result element,
                // and the timer is not armed.
                return err.Message;
            }
            // Removing the handler before adding it keeps exactly one TimerElapsed subscription,
            // however often Start runs, including when TimerElapsed itself calls Start.
            _timer.Elapsed -= TimerElapsed;
            _timer.Elapsed += TimerElapsed;
            _timer.Enabled = true;
            return "<Result status=\"200\" type=\"MS SQL COMMAND\">OK</Result>";
        }


        /// <summary>
        /// Runs on a timer thread, not the caller's thread. While Stop runs, _isRuning is false, so
        /// any concurrent Command call gets status 504 until Start completes.
        /// </summary>
        private void TimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // A server the caller stopped stays stopped until the caller starts it again.
            if (!_isRuning) return;
            WriteLog("Regular stop DB server.", "Note");
            Stop();
            WriteLog("Regular start DB server.", "Note");
            Start();
        }

        //关闭DB Server
        public String Stop()
        {
             // Cleared first, so Command rejects new calls while the connections are being torn
             // down.
             _isRuning = false;
            var returnValue = "<Result status=\"200\">OK</Result>";
            WriteLog("DB Server Stop", "Note");

            try
            {
                // Each loop closes the connection, clears its pool, disposes it, then waits one
                // second and rechecks the state, repeating until the state reads Closed. A
                // connection that is already closed skips its loop.
                while (_qryConn.State != ConnectionState.Closed)
                {
                    _qryConn.Close();
                    SqlConnection.ClearPool(_qryConn);
                    _qryConn.Dispose();
                    GC.Collect();
                    Thread.Sleep(1000);
                }
                while (_selectCaseConn.State != ConnectionState.Closed)
                {
                    _selectCaseConn.Close();
                    SqlConnection.ClearPool(_selectCaseConn);
                    _selectCaseConn.Dispose();
                    GC.Collect();
                    Thread.Sleep(1000);
                }
                // If Start has never run, _connMSSQL is null. The resulting exception lands in the
                // catch below, and Stop returns status 500 with its message.
                while (_connMSSQL.State != ConnectionState.Closed)
                {
                    _connMSSQL.Close();
                    SqlConnection.ClearPool(_connMSSQL);
                    _connMSSQL.Dispose();
                    GC.Collect();
                    Thread.Sleep(1000);
                }
                // The worker was bound to the connection just closed. Start builds a new one.
                _dataWorker = null;
            }
            catch (Exception err)
            {
                returnValue = "<Result status=\"500\">" + err.Message + "</Result>";
                WriteLog(String.Format("Stop Fail - {0}", err.Message), "Error");
            }
            return returnValue;
        }


        //開啟 Query Transaction Connection
        //[DB_COMMAND_LIB_QUERY_OPEN_CONNECTION]
        public String OpenQueryConnection()
        {
            // Returns "200" on success, which Command compares against to decide whether to go on.
            // On failure the exception message is returned, and Command wraps it in a 500 result.
            var resultStr = "200";
            try
            {
                // Always creates a new connection from the current _connString, replacing the
                // previous object, plus a DataService bound to it for the transaction and
                // search-condition methods.
                _qryConn = new SqlConnection { ConnectionString = _connString };
                if (_qryConn.State != ConnectionState.Open) _qryConn.Open();
                _targetForQry = new DataService { DatabaseType = _databaseType, SqlConnection = _qryConn };
            }
            catch (Exception err)
            {
                WriteLog(String.Format("OpenQueryConnection Fail - {0}", err.Message), "Error");
                resultStr = err.Message;
            }
            return resultStr;
        }
        public String OpenSelectCaseConnection()
        {
            var resultStr = "200";
            try
            {
                // Uses the fixed select-case string, not _connString. _targetForSelectCase serves
                // the exception-case methods, while the backup methods build their own DataService
                // on this same connection.
                _selectCaseConn = new SqlConnection { ConnectionString = _selectCaseConnString };
                if (_selectCaseConn.State != ConnectionState.Open) _selectCaseConn.Open();
                _targetForSelectCase = new DataService { DatabaseType = _databaseType, SqlConnection = _selectCaseConn };
            }
            catch (Exception err)
            {
                resultStr = err.Message;
                WriteLog(String.Format("OpenSelectCaseConnection Fail - {0}", err.Message), "Error");
            }
            return resultStr;
        }
        #endregion

        /// <summary>
        /// Dispatches one request by method name, grouped by the connection each group needs.
        /// AddTransaction uses the main connection from Start, the transaction and search-condition
        /// groups use the query connection, and the case and backup groups use the select-case
        /// connection. The groups that call a manager return its reply directly. The shared ending
        /// that builds a status 200 or 500 result is reached only by AddTransaction, by a failed
        /// connection open, or by an unrecognised method.
        /// </summary>
        public String Command(string method, int channel, string data)
        {
            if (!_isRuning)
            {
                return "<Result status=\"504\">Object Closeing</Result>";
            }
            // "200" serves as the success marker throughout. Any other value is an error message
            // that gets wrapped in a 500 result at the end.
            var returnValue = "200";
            var countQueue = 0;

            // Start of the timing reported in the success reply, in milliseconds.
            var beginTime = DateTime.Now;
            switch (method)
            {
                case "AddTransaction":
                    // Channel selects the queue table, so it must be 1 to 64. It is also formatted
                    // into table and index names, and this check limits those to the numbers 1 to
                    // 64.
                    if (channel < 1 || channel > 64)
                    {
                        return "<Result status=\"502\">Channel Number Error</Result>";
                    }
                    if (string.IsNullOrEmpty(data))
                    {
                        return "<Result status=\"501\">NO_DATA</Result>";
                    }
                    if (returnValue == "200")
                    {
                        try
                        {
                            try
                            {
                                // Reopens the main connection if needed. A failure here returns
                                // the bare message, not a Result element, and skips the shared
                                // ending of Command.
                                if (_connMSSQL.State != ConnectionState.Open) _connMSSQL.Open();
                            }
                            catch (Exception err)
                            {
                                WriteLog(String.Format("Open connection error - {0}", err.Message), "Note");
                                return err.Message;
                            }
                            try
                            {
                                // Reads the row count SQL Server stores in sysindexes for the
                                // channel's primary key index, for example PK_CommandQueue_7 for
                                // channel 7, rather than counting the table's rows.
                                var cmdQuery = String.Format("select rowcnt from CommandQueue.sys.sysindexes where name = 'PK_CommandQueue_{0}'", channel);
                                var dtCountQueue = _dataWorker.QueryCommand(cmdQuery, null);
                                SqlConnection.ClearPool(_connMSSQL);
                                GC.Collect();

                                // No matching index row means no count is known for the channel,
                                // and the request is refused with 501 before anything is inserted.
                                if (dtCountQueue.Rows.Count == 0) return "<Result status=\"501\">NO_DATA_IN_QUEUE</Result>";
                                countQueue = Convert.ToInt32(dtCountQueue.Rows[0]["rowcnt"].ToString().Trim());
                                // With the default _maxCount of 50000, a queue already holding
                                // 50000 or more rows rejects the new payload with 503.
                                if (countQueue >= _maxCount)
                                {
                                    return "<Result status=\"503\">Reached Max Queue Number</Result>";
                                }
                                // When the queue reports zero rows, the table is truncated before
                                // the new rows are inserted.
                                if (countQueue == 0)
                                {
                                    var command = String.Format("TRUNCATE TABLE [CommandQueue].[dbo].CommandQueue_{0}", channel);
                                    _dataWorker.ExcuteCommand(command, null);
                                }
                            }
                            catch (Exception err)
                            {
                                // Failures in the count or truncate step are only logged. The
                                // insert loop below still runs.
                                WriteLog(String.Format("Add Transaction Error:1 - channel{0} - {1}", channel, err.Message), "Error");
                            }
                            var chunk = data;
                            var idx = 1;
                            // The guid string ties all chunks of one payload together. It is a new
                            // Guid followed by a random number from 10000 to 89999 and the current
                            // millisecond.
                            var random = new Random(DateTime.Now.Millisecond);
                            var guid = String.Format("{0}{1}{2}", Guid.NewGuid(), random.Next(10000, 90000),
                                DateTime.Now.Millisecond);
                            // Splits the payload into rows of at most 4000 characters, with idx
                            // counting from 1 and all rows sharing one guid. A 9000-character
                            // payload becomes three rows, idx 1 to 3, of 4000, 4000 and 1000
                            // characters. Chunk, idx, guid and method go in as parameters, while
                            // the channel is formatted into the table name.
                            while (data != "")
                            {
                                chunk = (data.Length > 4000) ? data.Substring(0, 4000) : data;
                                var parameters = new Dictionary<string, string>()
                                {
                                    {"idx", idx.ToString() },
                                    {"guid", guid},
                                    {"method",method},
                                    {"data",chunk}
                                };
                                var cmdInsert = String.Format("Insert into [CommandQueue].[dbo].CommandQueue_{0} Values (@idx, @guid, @method, @data)", channel);
                                _dataWorker.ExcuteCommand(cmdInsert, parameters);
                                data = (data.Length > 4000) ? data.Substring(4000) : "";
                                idx += 1;
                            }
                        }
                        catch (Exception err)
                        {
                            // An insert failure ends the loop, and the message becomes the 500
                            // result built at the end of Command.
                            returnValue = err.Message;
                            WriteLog(String.Format("Add Transaction Error:2  channel{0} - {1}", channel, err.Message), "Error");
                        }
                        // Clears the main connection's pool after every AddTransaction, whether it
                        // succeeded or failed.
                        SqlConnection.ClearPool(_connMSSQL); GC.Collect();
                    }
                    break;

                case "ReadDailyReportByStationGroupByException":
                case "ReadDailyReportExceptionGroupByStation":
                case "ReadDailyTransactionCount":
                case "ReadTransactionHeadByCondition":
                case "ReadTransactionById":
                case "ReadTransactionsByConditionId":
                case "ReadExceptionCumulationByMonth":
                case "ReadExceptionCalculationByMonth":
                case "CreateExceptionReportByDate":
                case "ReadExceptionByCondition":
                case "ReadExceptionCumulationByDateGroupByRegister":
                case "ReadExceptionCalculationByDateGroupByRegister":
                case "ReadExceptionCalculationByDateGroupByCashier":
                case "ReadDailyReportExceptionGroupByCashier":
                case "ReadTransactionByCondition":
                case "UpdateKeepMonth":
                case "ReadKeepMonth":// [DB_COMMAND_LIB_TRANSACTION_MANAGER_EXTENSION]
                    {
                        // Empty data is refused with 501 before any connection is opened.
                        if (string.IsNullOrEmpty(data)) return "<Result status=\"501\">NO_DATA</Result>";
                        // Opens the query connection only if it is not already open. A failed open
                        // leaves its message in returnValue, and the break sends it to the 500
                        // result at the end.
                        if (_qryConn.State != ConnectionState.Open) returnValue = OpenQueryConnection();
                        if (returnValue == "200")
                        {
                            var rootDoc = new XmlDocument();
                            try
                            {
                                rootDoc.LoadXml(data);
                            }
                            catch (Exception)
                            {
                                WriteLog(String.Format("Error Xml format \r\n {0}  \r\n ", data), "Error");
                                // Malformed XML is logged with the full payload and answered with
                                // status 200 and a message, not with 500.
                                return "<Result status=\"200\">Error Xml format</Result>";
                            }
                            return ExcuteTransactionManager(method, rootDoc);
                        }
                        else
                        {
                            break;
                        }
                    }
                // Takes no payload: data is neither checked nor parsed, and the manager receives a
                // null document.
                case "ReadLatestTransactionIn":
                    {
                        if (_qryConn.State != ConnectionState.Open) returnValue = OpenQueryConnection();
                        if (returnValue == "200")
                        {
                            return ExcuteTransactionManager(method, null);
                        }
                        else
                        {
                            break;
                        }
                    }
                case "AddSearchTransactionCondition":
                case "ReadSearchTransactionCondition":
                // This BiId spelling is the one Command routes. The manager accepts it and the
                // ById spelling alike.
                case "ReadSearchTransactionConditionBiId":
                    {
                        if (string.IsNullOrEmpty(data)) return "<Result status=\"501\">NO_DATA</Result>";
                        if (_qryConn.State != ConnectionState.Open) returnValue = OpenQueryConnection();
                        if (returnValue == "200")
                        {
                            var rootDoc = new XmlDocument();
                            try
                            {
                                rootDoc.LoadXml(data);
                            }
                            catch (Exception)
                            {
                                WriteLog(String.Format("Error Xml format \r\n {0}  \r\n ", data), "Error");
                                return "<Result status=\"200\">Error Xml format</Result>";
                            }
                            return ExcuteSearchConditionManager(method, rootDoc);
                        }
                        else
                        {
                            break;
                        }
                    }
                case "AddExceptionCase":
                case "ReadCaseByCondition":
                case "ReadCaseById":
                case "UpdateCaseById":
                case "AddExceptionCaseComment":
                case "ReadCommentByCaseId":
                    {
                        if (string.IsNullOrEmpty(data)) return "<Result status=\"501\">NO_DATA</Result>";
                        // The case methods need the select-case connection, which is opened on
                        // first use like the query connection.
                        if (_selectCaseConn.State != ConnectionState.Open) returnValue = OpenSelectCaseConnection();
                        if (returnValue == "200")
                        {
                            var rootDoc = new XmlDocument();
                            try
                            {
                                rootDoc.LoadXml(data);
                            }
                            catch (Exception)
                            {
                                WriteLog(String.Format("Error Xml format \r\n {0}  \r\n ", data), "Error");
                                return "<Result status=\"200\">Error Xml format</Result>";
                            }
                            return ExcuteExceptionManager(method, rootDoc);
                        }
                        else
                        {
                            break;
                        }
                    }
                case "BackupTransaction":
                case "RestoreTransaction":
                case "RemoveDatabase":
                case "RemoveSelectCaseTable":
                    {
                        if (string.IsNullOrEmpty(data)) return "<Result status=\"501\">NO_DATA</Result>";
                        if (_selectCaseConn.State != ConnectionState.Open) returnValue = OpenSelectCaseConnection();
                        if (returnValue == "200")
                        {
                            var rootDoc = new XmlDocument();
                            try
                            {
                                rootDoc.LoadXml(data);
                            }
                            catch (Exception)
                            {
                                WriteLog(String.Format("Error Xml format \r\n {0}  \r\n ", data), "Error");
                                return "<Result status=\"200\">Error Xml format</Result>";
                            }
                            // Backup, restore and removal also run on the select-case connection.
                            return ExcuteBackupManager(method, rootDoc);
                        }
                        else
                        {
                            break;
                        }
                    }

            }
            // Any method name not listed above lands here with "200", so it gets a success reply
            // without any work being done. For example, channel 3 and 12.5 ms yield a body of "3 -
            // [12.5]".
            if (returnValue == "200")
            {
                var elapsed = DateTime.Now - beginTime;
                returnValue = "<Result status=\"200\">" + channel + " - [" + elapsed.TotalMilliseconds + "]</Result>";
            }
            else
            {
                returnValue = "<Result status=\"500\">" + returnValue + "</Result>";
                WriteLog(String.Format("Methed [{0}]  -  {1}", method, returnValue), "Error");
            }
            return returnValue;
        }

        // [DB_COMMAND_LIB_TRANSACTION_MANAGER]
        private string ExcuteTransactionManager(string method, XmlDocument rootDoc)
        {
            // Of the names Command routes here, only three are dispatched. Every other name,
            // including ReadLatestTransactionIn, gets the Can't find method reply. Every matched
            // case returns first, so the pool is cleared only on that fallback path.
            try
            {
                switch (method)
                {
                    case "ReadDailyReportByStationGroupByException":
                        return _targetForQry.ReadDailyReportByStationGroupByException(rootDoc);
                    case "UpdateKeepMonth":
                        WriteLog(String.Format("Update Keep Month : {0}", rootDoc.InnerXml), "Note");
                        // The incoming document is logged before the update runs.
                        return _targetForQry.UpdateKeepMonth(rootDoc).OuterXml;
                    case "ReadKeepMonth":
                        return _targetForQry.ReadKeepMonth().OuterXml;
                }
                SqlConnection.ClearPool(_qryConn); GC.Collect();
                return "<Result status=\"200\">Can't find method.</Result>";
            }
            catch (Exception err)
            {
               
                WriteLog(String.Format("Methed [{0}] Execute Error -  {1}", method, err.Message), "Error");
                // Exceptions from the DataService call become a 500 result here, so they never
                // reach the shared ending of Command.
                return string.Format("<Result status=\"500\">{0}</Result>", err.Message);
            }
        }
        // [DB_COMMAND_LIB_SEARCH_CONDITIONS_MANAGER]
        private string ExcuteSearchConditionManager(string method, XmlDocument rootDoc)
        {
            try
            {
                switch (method)
                {
                    case "AddSearchTransactionCondition":
                        return _targetForQry.AddSearchTransactionCondition(rootDoc).OuterXml;
                    case "ReadSearchTransactionCondition":
                        return _targetForQry.ReadSearchTransactionCondition(rootDoc).OuterXml;
                    case "ReadSearchTransactionConditionBiId":
                    // Both spellings share one handler.
                    case "ReadSearchTransactionConditionById":
                        return _targetForQry.ReadSearchTransactionConditionById(rootDoc).OuterXml;
                }
                SqlConnection.ClearPool(_qryConn); GC.Collect();
                return "<Result status=\"200\">Can't find method.</Result>";
            }
            catch (Exception err)
            {
            
                WriteLog(String.Format("Methed [{0}] Execute Error -  {1}", method, err.Message), "Error");
                return string.Format("<Result status=\"500\">{0}</Result>", err.Message);
            }
        }
        // [DB_COMMAND_LIB_EXCEPTION_MANAGER]
        private string ExcuteExceptionManager(string method, XmlDocument rootDoc)
        {
            try
            {
                // Each case uses _targetForSelectCase, which OpenSelectCaseConnection sets.
                // Command makes sure that connection is open before calling here.
                switch (method)
                {
                    case "AddExceptionCase":
                        return _targetForSelectCase.AddExceptionCase(rootDoc).OuterXml;
                    case "ReadCaseByCondition":
                        return _targetForSelectCase.ReadCaseByCondition(rootDoc).OuterXml;
                    case "ReadCaseById":
                        return _targetForSelectCase.ReadCaseById(rootDoc).OuterXml;
                    case "UpdateCaseById":
                        return _targetForSelectCase.UpdateCaseById(rootDoc).OuterXml;
                    case "AddExceptionCaseComment":
                        return _targetForSelectCase.AddExceptionCaseComment(rootDoc).OuterXml;
                    case "ReadCommentByCaseId":
                        return _targetForSelectCase.ReadCommentByCaseId(rootDoc).OuterXml;
                }
                SqlConnection.ClearPool(_selectCaseConn); GC.Collect();
                return "<Result status=\"200\">Can't find method.</Result>";
            }
            catch (Exception err)
            {
             
                WriteLog(String.Format("Methed [{0}] Execute Error -  {1}", method, err.Message), "Error");
                return string.Format("<Result status=\"500\">{0}</Result>", err.Message);
            }
        }
        // [DB_COMMAND_LIB_BACKUP_MANAGER]
        private string ExcuteBackupManager(string method, XmlDocument rootDoc)
        {
            try
            {
                // Unlike the other managers, this one builds a new DataService on each call over
                // the select-case connection instead of reusing _targetForSelectCase.
                var target = new DataService { DatabaseType = _databaseType, SqlConnection = _selectCaseConn };
                switch (method)
                {
                    case "BackupTransaction":
                        return target.BackupTransaction(rootDoc).OuterXml;
                    case "RestoreTransaction":
                        return target.RestoreTransaction(rootDoc).OuterXml;
                    case "RemoveDatabase":
                        return target.RemoveDatabase(rootDoc).OuterXml;
                    case "RemoveSelectCaseTable":
                        return target.RemoveSelectCaseTable(rootDoc).OuterXml;
                }

                // Fallback path: clears the select-case pool before answering that the method is
                // unknown.
                SqlConnection.ClearPool(_selectCaseConn); GC.Collect();
                return "<Result status=\"200\">Can't find method.</Result>";
            }
            catch (Exception err)
            {
                
                WriteLog(String.Format("Methed [{0}] Execute Error -  {1}", method, err.Message), "Error");
                return string.Format("<Result status=\"500\">{0}</Result>", err.Message);
            }
        }
    }
}
