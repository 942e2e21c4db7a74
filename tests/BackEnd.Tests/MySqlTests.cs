/*
 * Runs the backup, repair, event and event-log workers against a MySQL-compatible server, reached
 * through the BACKEND_MYSQL connection string or a local default. xUnit builds one object per
 * test, so the constructor opens a fresh connection and Dispose closes it, and Worker hands that
 * open connection to each DataResourceWorker it creates. The tests set up rows and tables with raw
 * SQL through Scalar, then check both the status attributes of the workers' XML answers and the
 * database state afterwards.
 */
using System;
using System.IO;
using System.Xml;
using DataResource;
using DataResourceProvider;
using EventTransaction;
using MySqlConnector;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The MySQL path on MariaDB, with the workers as a library caller uses them.
    /// </summary>
    public class MySqlTests : IDisposable
    {
        static readonly string ConnectionString = Environment.GetEnvironmentVariable("BACKEND_MYSQL")
            ?? "Server=127.0.0.1;Port=3306;Uid=backend;Pwd=backend;database=cms";

        readonly MySqlConnection _connection = new MySqlConnection(ConnectionString);

        public MySqlTests()
        {
            _connection.Open();
        }

        public void Dispose()
        {
            _connection.Dispose();
        }

        /// <summary>
        /// Each worker shares the test's one open connection, so the worker's SQL and Scalar's SQL
        /// run over the same session.
        /// </summary>
        T Worker<T>() where T : DataResourceWorker, new()
        {
            return new T { DatabaseType = DatabaseType.MySQL, MySqlConnection = _connection };
        }

        /// <summary>
        /// ExecuteScalar returns the first column of the first row, or null when the statement
        /// yields no rows, so Scalar also serves for delete, create and drop statements.
        /// </summary>
        object Scalar(string sql)
        {
            using (var command = new MySqlCommand(sql, _connection))
                return command.ExecuteScalar();
        }

        static XmlDocument Request(string body)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Request>" + body + "</Request>");
            return doc;
        }

        /// <summary>
        /// The suffix is an underscore, the four-digit year, then the month and day with two digits
        /// each; month 2 and day 3 give _02_03 after the year.
        /// </summary>
        static string Suffix(DateTime date)
        {
            return date.ToString("_yyyy_MM_dd");
        }

        [Fact]
        public void KeepMonthIsSeededThenUpdated()
        {
            // Emptying eventbackup makes ReadKeepMonth start with no row. The test expects it to
            // answer 3 and leave exactly one row behind.
            Scalar("delete from cms.eventbackup");
            var manager = Worker<BackupMySQLManager>();

            Assert.Equal("3", manager.ReadKeepMonth().DocumentElement.InnerText);
            Assert.Equal(1L, Convert.ToInt64(Scalar("select count(*) from cms.eventbackup")));

            Assert.Equal("200", manager.UpdateKeepMonth(Request("<KeepMonth>6</KeepMonth>")).DocumentElement.GetAttribute("status"));
            Assert.Equal("6", manager.ReadKeepMonth().DocumentElement.InnerText);

            XmlDocument backup = manager.BackupTransaction(Request($"<UTC>{manager.ToUtc(DateTime.Now)}</UTC>"), ConnectionString);
            Assert.StartsWith("Backup database before 6 months ago", backup.DocumentElement.InnerText);
        }

        [Fact]
        public void OldDailyTablesAreDumpedDroppedRestoredAndRemoved()
        {
            var manager = Worker<BackupMySQLManager>();
            manager.UpdateKeepMonth(Request("<KeepMonth>3</KeepMonth>"));
            DateTime now = DateTime.Now;
            // Both days fall on the 15th, so AddMonths never clips a month end. With KeepMonth 3,
            // if now falls in month 7, old lands in month 3, outside the keep period, and recent
            // in month 6, inside it.
            DateTime old = new DateTime(now.Year, now.Month, 15).AddMonths(-4);
            DateTime recent = new DateTime(now.Year, now.Month, 15).AddMonths(-1);
            string oldTable = "transactiontag" + Suffix(old), recentTable = "transactiontag" + Suffix(recent);
            // The quoted 'trans_' is copied literally, so the name is trans_ followed by the year
            // and two-digit month of old.
            string database = old.ToString("'trans_'yyyy_MM");
            // Dropping the database first means the later restore has to create it, and a leftover
            // copy cannot satisfy the final checks.
            Scalar($"drop database if exists {database}");
            Scalar($"create table if not exists cms.{oldTable} (id int); insert into cms.{oldTable} values (42);");
            Scalar($"create table if not exists cms.{recentTable} (id int)");

            XmlDocument backup = manager.BackupTransaction(Request($"<UTC>{manager.ToUtc(now)}</UTC>"), ConnectionString);

            Assert.Equal("200", backup.DocumentElement.GetAttribute("status"));
            Assert.Contains("[OK]", backup.DocumentElement.InnerText);
            // The dump is expected as a .sql file named after the month database, directly inside
            // the server's data directory.
            string datadir = Scalar("select @@datadir").ToString();
            Assert.Contains(oldTable, File.ReadAllText(datadir + database + ".sql"));
            // The old daily table is gone from every schema, while the recent one, which is inside
            // the keep period, remains.
            Assert.Equal(0L, Convert.ToInt64(Scalar($"select count(*) from information_schema.tables where table_name = '{oldTable}'")));
            Assert.Equal(1L, Convert.ToInt64(Scalar($"select count(*) from information_schema.tables where table_name = '{recentTable}'")));

            // Restoring from that file recreates the month database together with the old table
            // and its row 42.
            XmlDocument restore = manager.RestoreTransaction(Request($"<FileName>{database}.sql</FileName>"), ConnectionString);
            Assert.Equal("200", restore.DocumentElement.GetAttribute("status"));
            Assert.Equal(42, Convert.ToInt32(Scalar($"select id from {database}.{oldTable}")));

            Assert.Equal("200", manager.RemoveDatabase(Request($"<FileName>{database}.sql</FileName>")).DocumentElement.GetAttribute("status"));
            Assert.Equal(0L, Convert.ToInt64(Scalar($"select count(*) from information_schema.schemata where schema_name = '{database}'")));
        }

        [Fact]
        public void RemoveDatabaseRefusesLiveAndNamelessDatabases()
        {
            var manager = Worker<BackupMySQLManager>();
            // The live database name is refused with 503 in either letter case and with or without
            // .sql, and the restore refuses it the same way.
            Assert.Equal("503", manager.RemoveDatabase(Request("<FileName>pts.sql</FileName>")).DocumentElement.GetAttribute("status"));
            Assert.Equal("503", manager.RemoveDatabase(Request("<FileName>PTS_SelectedCase</FileName>")).DocumentElement.GetAttribute("status"));
            Assert.Equal("503", manager.RemoveDatabase(Request("<FileName>PTS.sql</FileName>")).DocumentElement.GetAttribute("status"));
            Assert.Equal("503", manager.RestoreTransaction(Request("<FileName>pts.sql</FileName>"), ConnectionString).DocumentElement.GetAttribute("status"));
            // A name that is empty or only .sql answers 502 instead.
            Assert.Equal("502", manager.RemoveDatabase(Request("<FileName>.sql</FileName>")).DocumentElement.GetAttribute("status"));
            Assert.Equal("502", manager.RestoreTransaction(Request("<FileName></FileName>"), ConnectionString).DocumentElement.GetAttribute("status"));
        }

        [Fact]
        public void BackupFilesAreUploadedInsideTheDataFolderOnly()
        {
            var manager = Worker<BackupMySQLManager>();
            string datadir = Scalar("select @@datadir").ToString();
            // For a plain file name, the manager opens a writable stream at that name inside the
            // data directory. The file is deleted afterwards so the next run starts without it.
            using (FileStream stream = manager.LoadBackupFileByName(Request("<FileName>upload_test.sql</FileName>")))
            {
                Assert.True(stream.CanWrite);
                Assert.Equal(Path.GetFullPath(datadir + "upload_test.sql"), stream.Name);
            }
            File.Delete(datadir + "upload_test.sql");
            // A name that climbs out of the directory with ../ gets null instead of a stream.
            Assert.Null(manager.LoadBackupFileByName(Request("<FileName>../escape.sql</FileName>")));
        }

        [Fact]
        public void RepairTablesRepairsThePtsSchema()
        {
            // A MyISAM table in pts gives RepairTables something to repair, and the test expects
            // the answer Fixed.
            Scalar("create database if not exists pts; create table if not exists pts.repair_test (id int) engine=MyISAM;");
            Assert.Equal("Fixed", Worker<RepairManager>().RepairTables());
        }

        [Fact]
        public void AddEventStoresAndDailyEventTablesAreRead()
        {
            // A fresh NVR id keeps this test's rows apart from any others already in the tables.
            string nvr = Guid.NewGuid().ToString("N");
            var doc = new XmlDocument();
            doc.LoadXml($"<Event><NvrID>{nvr}</NvrID><DeviceID>3</DeviceID><Sender>S</Sender><LocalTime>1002400</LocalTime><Type>Motion</Type></Event>");
            Assert.Equal("200 OK", Worker<AddEvent>().CreateEventByXml(doc));
            Assert.Equal(1002400L, Convert.ToInt64(Scalar($"select DateTime from cms.event where NVRId = '{nvr}'")));

            DateTime day = new DateTime(2001, 2, 3, 4, 5, 6);
            ulong time = Worker<QueryEvent>().ToUtc(day);
            // The daily table copies the layout of cms.event and receives one Motion row at time +
            // 2400.
            Scalar($"create table if not exists cms.event{Suffix(day)} like cms.event; " +
                   $"insert into cms.event{Suffix(day)} (NVRId, DeviceId, Event, DateTime) values ('{nvr}', '3', 'Motion', {time + 2400})");

            // The request spans time to time + 4000 in four parts, and the test expects status 200
            // with the answer 0-1-2-1.
            XmlDocument parts = Worker<QueryEvent>().ReadEventPartByCondition(Request(
                $"<StartTime>{time}</StartTime><EndTime>{time + 4000}</EndTime><NVRId>{nvr}</NVRId><DeviceId>3</DeviceId><Event>Motion</Event><Part>4</Part>"));
            Assert.Equal("200", parts.DocumentElement.GetAttribute("status"));
            Assert.Equal("0-1-2-1", parts.DocumentElement.InnerText);
        }

        [Fact]
        public void SmartCareRepositoryStoresReadsAndDeletesEventLogs()
        {
            // Clearing eventlog first leaves only the two logs stored here, at timestamps 1000 and
            // 5000.
            Scalar("delete from cms.eventlog");
            SmartCareRepository repository = RepositoryProvider.Current.GetSmartCareRepository("MySQL", ConnectionString);
            foreach (ulong timestamp in new ulong[] { 1000, 5000 })
                repository.CreateEventLog(new EventLog { Id = (int)timestamp, Level = EventLevel.Warning, Type = EventLogType.NVR, SmartCareId = "sc",
                    IpAddress = "127.0.0.1", MacAddress = "00-11", Description = "at " + timestamp, Timestamp = timestamp });

            EventLog log = Assert.Single(repository.GetEventLog(2000, 6000, 1000, 5000));
            Assert.Equal("at 5000", log.Description);
            Assert.Equal(EventLevel.Warning, log.Level);
            Assert.Equal(5000UL, repository.GetLastEventLog().Timestamp);
            // DeleteExpiredEventLog(2000) is expected to answer 1; of the two stored logs, only
            // the one at 1000 lies below 2000.
            Assert.Equal(1L, repository.DeleteExpiredEventLog(2000));
        }
    }
}
