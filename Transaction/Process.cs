/*
 * Moves queued commands from per-channel SQL Server tables into transactions. Processer maps a
 * database name to a type; for SQLite, Start and Stop only return an OK result, and for any other
 * type it creates an MSSQLProcess, passes the connection string if one was set, and starts it.
 * MSSQLProcess.Start runs one BackgroundWorker per channel. Each worker loops, reading the rows of
 * the oldest Guid from CommandQueue_<channel>, deleting them, joining their Data into XML and
 * passing it to DataService.CreateTransaction. A 30-minute timer stops every worker, cleans the
 * transaction index, backs up on the first day of the month and starts again. Log appends to a
 * monthly file and removes the file from two months before.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using DataResource;
using System.Collections.Generic;
using System.Timers;
using System.Windows.Forms;
using System.Xml;




namespace Transaction {
    public class Processer : IProcesser {
        private string _connString;
        /// <summary>
        /// Because the default is SQLite, calling Stop before any Start returns the OK result.
        /// </summary>
        private DatabaseType DatabaseType = DatabaseType.SQLite;
        MSSQLProcess MSSQLProcessControl;

        /// <summary>
        /// 連線字串
        /// </summary>
        public void ConnectionString(string connString) {
            _connString = connString;
        }

        /// <summary>
        /// 停止交易程序
        /// </summary>
        /// <returns></returns>
        public string Stop() {
            // SQLite returns OK without touching MSSQLProcessControl. Every other type goes to the
            // process created by Start, or gets status 501 if Start never created one.
            switch (DatabaseType) {
                case DatabaseType.SQLite:
                    return "<Result status=\"200\">OK</Result>";
            }
            if (MSSQLProcessControl != null)
                return MSSQLProcessControl.Stop();
            else
                return "<Result status=\"501\">Close Fail.</Result>";
        }

        /// <summary>
        /// 啟用交易程序
        /// </summary>
        /// <param name="channel">整數</param>
        /// <returns></returns>
        public string Start( int channel ,string database ) {
            // Only a SQLite result takes the short path. Any other value returned by
            // Databases.ToIndex runs the SQL Server process.
            DatabaseType = Databases.ToIndex( database );
            switch (DatabaseType) {
                case DatabaseType.SQLite:
                    return "<Result status=\"200\"  type=\"MY SQL PROCESS\">OK</Result>";
            }
            // Each call creates a new MSSQLProcess and stores it in the field, so Stop reaches
            // only the most recent one. Without a connection string, that process keeps its
            // built-in default.
            MSSQLProcessControl = new MSSQLProcess();
            if (!string.IsNullOrEmpty(_connString)) MSSQLProcessControl.ConnectionString(_connString);
            return MSSQLProcessControl.Start(channel);
        }
    }

    public class WorkArgs {
        public int      Channel;
        public SqlConnection Conn;
    }

    public class DataArgs {
        public string Guid;
        public string Data;
    }

    public class Log {
        /// <summary>
        /// The log folder sits under the application's startup path. File.AppendAllText does not
        /// create missing folders, so if the folder is absent the write throws and the catch below
        /// drops the entry.
        /// </summary>
        private static readonly string _logFilePath = string.Format("{0}\\log", Application.StartupPath);
        /// <summary>
        /// These fields are static and shared by every caller; MSSQLProcess.Start sets both. Any
        /// value other than MySQL is written as "MS SQL".
        /// </summary>
        public static DatabaseType LogDatabaseType;
        public static string       LogType;

        /// <summary>
        /// 寫入error log
        /// </summary>
        /// <param name="content">log內容</param>
        /// <param name="type">內容內容類型(Error, Warning, Note)</param>
        public static void WriteLog(string content, string type = "Error" ) {
            try {
                // The date is cut to midnight, so only its year and month matter for the file
                // name. With LogType "Process", the name is the yyyyMM of the current month
                // followed by ".Process.Database.log".
                DateTime logDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                string logName = string.Format("{0:yyyyMM}.{1}", logDate ,LogType );
                File.AppendAllText(string.Format("{0}\\{1}.Database.log", _logFilePath, logName), string.Format("{0} - {1} [{2} {3}] {4}. " + Environment.NewLine, DateTime.Now, LogType, LogDatabaseType == DatabaseType.MySQL ? "MySQL" : "MS SQL" , type , content ));

                // Each write deletes exactly one file, the one for the month two months back. A
                // month in which nothing is logged leaves that older file in place.
                DateTime logBeforeDay = logDate.AddMonths(-2);    //刪除兩個月前的LOG資料
                string   logBeforeName = string.Format("{0:yyyyMM}.{1}", logBeforeDay, LogType);
                string   filePath = string.Format("{0}\\{1}.Database.log", _logFilePath, logBeforeName); 
                if (File.Exists(filePath)){   
                    File.Delete(filePath);                    
                }
            }
            catch (Exception) {
               
            }
        }
    }

    /// <summary>
    /// Inherits Log so that WriteLog can be called without qualification. It shares the static
    /// LogType and LogDatabaseType with every other Log user.
    /// </summary>
    public class MSSQLProcess : Log {
        private readonly        DatabaseType       _databaseType     = DatabaseType.MSSQL;
        /// <summary>
        /// This default is used unless ConnectionString is called before Start.
        /// </summary>
        private                 string             _connString       = @"Data Source=(local)\PTSEXPRESS;Initial Catalog=PTS;User ID=app_user; Connect Timeout=180; password=YOUR_PASSWORD;";
        /// <summary>
        /// Every worker loop reads this flag. Stop clears it to end the loops and Start sets it
        /// again.
        /// </summary>
        private                 bool               _workerIsRunning  = true;
        /// <summary>
        /// The interval is 30 × 60 × 1000 = 1,800,000 ms, and each tick runs a full stop,
        /// maintenance and restart cycle.
        /// </summary>
        private          readonly System.Timers.Timer _timer         = new System.Timers.Timer(30*60*1000); // 30分
        /// <summary>
        /// Holds one connection per channel, registered by the worker before it opens. Stop counts
        /// these to wait for workers to close them, then empties the dictionary.
        /// </summary>
        private          readonly ConcurrentDictionary<int,SqlConnection> _connections = new ConcurrentDictionary<int, SqlConnection>();
        /// <summary>
        /// Workers are keyed by channel number starting at 1 and are reused when Start runs again.
        /// </summary>
        private          readonly Dictionary<int,BackgroundWorker>   _workers          = new Dictionary<int, BackgroundWorker>();
        private readonly static string LogFile = string.Format("{0}\\DB_Process.log", Application.StartupPath);
        /// <summary>
        /// Remembered so the timer restarts the same number of channels.
        /// </summary>
        private                  int _channel;

        /// <summary>
        /// 連線字串
        /// </summary>
        public void ConnectionString(string connString) {
            _connString = connString;
        }
        
        /// <summary>
        /// 停止交易程序
        /// </summary>
        /// <returns></returns>
        public string Stop() {
            WriteLog("DB Server Stop ", "Note" );
            try {
                // Clearing the flag is what ends the worker loops. CancelAsync only marks a
                // cancellation request, and MSSQLWorkerDoWork never checks for one.
                _workerIsRunning = false;
                foreach (BackgroundWorker worker in _workers.Values) {
                    worker.CancelAsync();
                }
                // Polls once a second until no stored connection is open. Workers close their
                // connection only after leaving their loop, so this waits for every loop to finish
                // its current pass.
                int  haveOpen = 1;
                while (haveOpen != 0) {
                    haveOpen = 0;
                    foreach (KeyValuePair<int, SqlConnection> pair in _connections) {
                        if (pair.Value.State == ConnectionState.Open)
                            haveOpen++;
                    }
                    if (haveOpen > 0)
                        Thread.Sleep(1000);
                }
                // Pools and the dictionary are cleared so the next Start opens new connections.
                SqlConnection.ClearAllPools();
                //clear connection dictionary
                _connections.Clear();
                //is busy
                int   doingSomething = 1;
                // Waits until no worker reports IsBusy. The sleep is unconditional, so this adds
                // at least one second even when every worker is already idle.
                while (doingSomething != 0) {
                    doingSomething = 0;
                    foreach (BackgroundWorker worker in _workers.Values) {
                        if (worker.IsBusy )
                            doingSomething++;
                    }
                    Thread.Sleep(1000);
                }
                // Detaching the handler and disabling the timer keeps a tick from firing between
                // this stop and the next Start.
                _timer.Elapsed -= TimerElapsed;
                _timer.Enabled = false;
                return "<Result status=\"200\">OK</Result>";
            }
            catch (Exception err) {
                WriteLog(string.Format("DB Server Stop Error. - {0}", err.Message), "Error");
                return "<Result status=\"500\">Stop Fail.</Result>";
            }
        }

        /// <summary>
        /// 啟用交易程序
        /// </summary>
        /// <param name="channel">整數</param>
        /// <returns></returns>
        public string Start( int channel ) {
            Log.LogDatabaseType = _databaseType;
            Log.LogType = "Process";
            WriteLog(string.Format("DB Server Start with {0} channel.", channel ), "Note");
            try {
                _channel = channel;
                string retString = "<Result status=\"200\" type=\"MS SQL PROCESS\">OK</Result>";
                _workerIsRunning = true;
                // Channels run from 1 to channel inclusive. A value of 0 or less starts no workers
                // but still enables the timer.
                for (int i = 1; i <= channel; i++) {
                    BackgroundWorker worker = null;
                    if (_workers.ContainsKey(i))
                        worker = _workers[i];
                    if (worker == null)
                        worker = new BackgroundWorker { WorkerSupportsCancellation = true };
                    // Removing the handler before adding it keeps it attached exactly once on a
                    // reused worker.
                    worker.DoWork -= MSSQLWorkerDoWork;
                    worker.DoWork += MSSQLWorkerDoWork;
                    _workers[i] = worker;
                    // RunWorkerAsync throws if the worker is still busy. The catch below then
                    // returns status 500, while workers started earlier in the loop keep running.
                    worker.RunWorkerAsync(i);
                }
                // The same remove-then-add pattern keeps one timer handler across repeated starts.
                _timer.Elapsed -= TimerElapsed;
                _timer.Elapsed += TimerElapsed;
                _timer.Enabled = true;

                return retString;
            }
            catch (Exception err) {
                WriteLog(string.Format("DB Server Start Error with {0} channel. - {1}", channel, err.Message), "Error");
                return string.Format("<Result status=\"500\">Error - {0}</Result>", err.Message);
            }
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e) {
            // This maintenance connection is separate from the per-channel connections, which Stop
            // closes.
            using (SqlConnection conn = new SqlConnection(_connString)) {
                if (conn.State != ConnectionState.Open) {
                    try {
                        conn.Open();
                    } catch (Exception err) {
                        WriteLog(string.Format("Create TimerElapsed Connection Error - {0}", err.Message), "Error");
                        // If the connection cannot open, the whole cycle is skipped and the
                        // workers keep running.
                        return;
                    }
                }

                //重新啟動DB server
                WriteLog("Regular stop DB server.", "Note" );
                // Stop blocks this timer thread until every worker has left its loop and closed
                // its connection.
                Stop();
                DataService dataService = new DataService { DatabaseType = _databaseType , SqlConnection = conn };
                //刪除不使用的 transaction index
                dataService.RemoveUnuseTransactionIndex();

                #region 檢查是否要作備份 -  每個月 1 號 行備份
                // The check only looks at the day number. Because a tick comes every 30 minutes,
                // every tick that falls on the first of the month runs a backup.
                if (DateTime.Now.Day == 1) {
                    WriteLog("DB Start Backup", "Note");
                    try {
                        DataResourceWorker dataWorker = dataService.CreateDataResourceWorker();
                        XmlDocument backup = new XmlDocument();
                        // The request carries the current time converted by ToUtc and a
                        // BeforeMonth value of 3.
                        backup.LoadXml(String.Format("<Request><UTC>{0}</UTC><BeforeMonth>3</BeforeMonth></Request>", dataWorker.ToUtc(DateTime.Now)));
                        backup = dataService.BackupTransaction(backup);
                        WriteLog("DB Backup OK.", "Note");
                    } catch (Exception err) {
                        WriteLog(string.Format("Backup Error - {0}", err.Message), "Error");
                    }
                }
                #endregion

                //重新啟動DB server
                WriteLog("Regular start DB server.", "Note" );
                // Restarts with the saved channel count, whether or not the backup succeeded.
                Start(_channel);
                try {

                    if (conn.State == ConnectionState.Open) {
                        conn.Close();
                    }
                } catch (Exception err) {
                    WriteLog(string.Format("Close TimerElapsed Connection Error - {0}", err.Message), "Error");
                    return;
                }
            }
        }

        private void MSSQLWorkerDoWork(object sender, DoWorkEventArgs e) {
            var doc = new XmlDocument();
            // The channel number comes from the argument Start passed to RunWorkerAsync.
            int  channel  = (int)e.Argument;
            SqlConnection conn = null;
            if (_connections.ContainsKey(channel))
                conn = _connections[channel];
            if (conn == null)
                conn = new SqlConnection { ConnectionString = _connString };
            if (conn.State != ConnectionState.Open) {
                try {
                    // The connection is registered before Open so Stop can see it. A failed open
                    // is only logged here and retried inside the loop.
                    _connections[channel] = conn;
                    conn.Open();
                }
                catch (Exception err) {
                    WriteLog(string.Format("Error:1 WorkerDoWork create connection with chennel = {0} - {1}", channel , err.Message), "Error");
                }
            }
            SqlCommand command = new SqlCommand { Connection = conn };
            DataService dataService = new DataService { DatabaseType = _databaseType, SqlConnection = conn };
            string xmlContent     = string.Empty;
            string removeGuid  = string.Empty;
            int loopCount = 0;
            while (_workerIsRunning) { //在停止時 由 _workerIsRunning 中止
                loopCount++;
                // Every 100 passes, the loop pauses one second and forces a collection. The
                // counter is reset on idle passes too.
                if (loopCount == 100) {
                    Thread.Sleep(1000);
                    GC.Collect();
                    loopCount = 0;
                }
                // A closed connection is retried once a second without reading the queue.
                if (conn.State != ConnectionState.Open) {
                    try {
                        conn.Open();
                    }
                    catch (Exception err) {
                        WriteLog(string.Format("Error:2 WorkerDoWork can't open connection with chennel = {0} - {1} ", channel, err.Message), "Error");
                        Thread.Sleep(1000);
                        continue;
                    }
                }

                // Reads every row of the Guid with the lowest Sequency, ordered by SubSeq, using
                // NOLOCK. For channel 3 the table is [CommandQueue].[dbo].CommandQueue_3.
                string dataQueryCommand = "Select Guid, isNull(Data, '') as Data From [CommandQueue].[dbo].CommandQueue_" + channel + " With(NOLOCK) Where Guid = (Select Top 1 Guid From [CommandQueue].[dbo].CommandQueue_" + channel + " With(NOLOCK) Order By Sequency) order by SubSeq";
                xmlContent = string.Empty;
                removeGuid = string.Empty;

                #region 取資料
                try {
                    command.CommandText = dataQueryCommand;
                    using (SqlDataReader dataReader = command.ExecuteReader()) {
                        if (dataReader.HasRows) {
                            while (dataReader.Read()) {
                                // Every row carries the same Guid, so removeGuid ends as that
                                // Guid. The Data pieces are appended in SubSeq order, which
                                // rebuilds one message that was split across rows.
                                removeGuid = dataReader["Guid"].ToString().Trim();
                                xmlContent += dataReader["data"].ToString();
                            }

                            dataReader.Close();
                            SqlConnection.ClearPool(conn);
                            GC.Collect();
                        } else {
                            dataReader.Close();
                            SqlConnection.ClearPool(conn);
                            GC.Collect();
                        }
                    }
                }
                catch (Exception err) {
                    WriteLog(string.Format("Error:3 WorkerDoWork read command queue error with chennel = {0} - {1}", channel, err.Message), "Error");
                    SqlConnection.ClearPool(conn);
                    GC.Collect();
                    continue;
                }
                #endregion

                #region 刪除資料
                try {
                    // The rows are deleted before the XML is parsed or processed. A message that
                    // later fails is therefore gone from the queue and survives only in the log.
                    if (!string.IsNullOrEmpty(removeGuid)) {
                        string removeSqlString = string.Format("Delete From  [CommandQueue].[dbo].CommandQueue_{0} Where Guid = @Guid", channel);
                        using (SqlCommand removeSqlCommand = new SqlCommand( removeSqlString, conn)) {
                            removeSqlCommand.Parameters.Add(new SqlParameter("Guid", removeGuid));
                            // The timeout is given in seconds.
                            removeSqlCommand.CommandTimeout = 99999;
                            removeSqlCommand.ExecuteNonQuery();
                        }

                        SqlConnection.ClearPool(conn);
                        SqlConnection.ClearAllPools();
                        GC.Collect();
                    }
                }
                catch (Exception err) {
                    WriteLog(string.Format("Error:4 WorkerDoWork delete command queue error with chennel = {0} - {1}", channel, err.Message), "Error");
                    SqlConnection.ClearPool(conn);
                    SqlConnection.ClearAllPools();
                    GC.Collect();
                    // On a failed delete the message is not processed. The next pass reads the
                    // same Guid again.
                    continue;
                }
                #endregion

                #region 處理
                // An empty queue makes the loop sleep one second and resets the pass counter.
                if (xmlContent == "") {
                    Thread.Sleep(1000);
                    Application.RaiseIdle(null);
                    loopCount = 0;
                }
                else {
                    try {
                        // One XmlDocument is reused for the whole worker, and LoadXml replaces its
                        // content each time.
                        doc.LoadXml(xmlContent);
                    }
                    catch (Exception err) {
                        WriteLog(string.Format("Error:5 WorkerDoWork incorrect format XML with \r\n {0}  \r\n  - {1} ", xmlContent, err.Message), "Error");
                        continue;
                    }

                    string result = dataService.CreateTransaction(doc);
                    // Only the exact string "200 OK" counts as success. Anything else logs the
                    // result and the full XML.
                    if (result != "200 OK") {
                        WriteLog(string.Format("Error:6 WorkerDoWork CreateTransaction Channel={0} - {1}", channel, result), "Error");
                        WriteLog(string.Format("====\r\n{0}\r\n====\r\n", xmlContent), "Error");
                    }
                    SqlConnection.ClearPool(conn);
                    SqlConnection.ClearAllPools();
                    GC.Collect();
                }
                #endregion
            }
            //finish

            try {
                // Runs once the loop exits after Stop clears the flag. The connection is closed
                // only if it is still open, which lets Stop's wait for open connections finish.
                if (conn.State == ConnectionState.Open) {
                    Console.WriteLine("Close----channel: " + channel );
                    conn.Close();
                    conn.Dispose();
                    SqlConnection.ClearPool(conn);
                    GC.Collect();
                }
            } catch (Exception err) {
                WriteLog(string.Format("WorkerDoWork close connection error channel = {0} - {1} ", channel, err.Message), "Error");
            }
        }
    }
}
