/*
 * Checks the Commander's status answers around a SQL Server start that cannot reach a server, a
 * backup manager's refusal to restore a live database, the event log's encoded description and the
 * Processer's start on SQLite. The assembly attribute makes xUnit run the tests one at a time.
 */
using System.Xml;
using DataResourceProvider;
using Transaction;
using Xunit;
using static BackEnd.Tests.SQLiteCommanderTests;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>
    /// The SQL Server controller's checks that need no server, the process starter and the event log.
    /// </summary>
    public class MSSQLCommanderTests
    {
        [Fact]
        public void CommandBeforeStartAnswers505()
        {
            // A Command sent without a prior Start answers 505.
            Assert.Equal("505", Status(new Commander().Command("AddTransaction", 1, "<T/>")));
        }

        [Fact]
        public void StartWithoutServerFailsAndChecksStillAnswer()
        {
            var commander = new Commander();
            // A closed port on this machine: nothing listens there.
            commander.ConnectionString("Data Source=127.0.0.1,9;Initial Catalog=PTS;User ID=u;Password=p;Connect Timeout=3");

            // Start returns its answer as text. The test only requires that the answer not carry
            // status 200, leaving the failure code open.
            string start = commander.Start("MSSQL");
            Assert.DoesNotContain("status=\"200\"", start);

            // Channels 0 and 65 both answer 502, while channel 1 with empty data answers 501.
            Assert.Equal("502", Status(commander.Command("AddTransaction", 0, "<T/>")));
            Assert.Equal("502", Status(commander.Command("AddTransaction", 65, "<T/>")));
            Assert.Equal("501", Status(commander.Command("AddTransaction", 1, "")));
            Assert.Equal("501", Status(commander.Command("ReadKeepMonth", 1, "")));

            // After Stop, commands answer 504 rather than 505, so the two codes tell a stopped
            // controller from one that was never started.
            commander.Stop();
            Assert.Equal("504", Status(commander.Command("AddTransaction", 1, "<T/>")));
            Assert.Equal("504", Status(commander.Command("ReadCaseById", 1, "<Request/>")));
        }

        [Fact]
        public void RestoreRefusesTheLiveDatabases()
        {
            var request = new XmlDocument();
            request.LoadXml("<Request><FileName>PTS.bak</FileName></Request>");
            Assert.Equal("503", new BackupMSSQLManager().RestoreTransaction(request).DocumentElement.GetAttribute("status"));
        }

        [Fact]
        public void EventLogKeepsItsDescriptionBase64Encoded()
        {
            var log = new EventTransaction.EventLog { Description = "Câmera 1 offline" };
            Assert.Equal("Q8OibWVyYSAxIG9mZmxpbmU=", log.EncodedDescription);
            Assert.Equal("Câmera 1 offline", log.Description);
        }

        [Fact]
        public void ProcesserStartsOnSQLite()
        {
            IProcesser processer = new Processer();
            Assert.Contains(">OK<", processer.Start(1, "SQLite"));
            Assert.Equal("200", Status(processer.Stop()));
        }
    }
}
