/*
 * Drives the SQLite event store only through Commander's string commands, which take a command
 * name, a number and an XML body, and return XML whose root carries a status attribute. xUnit
 * builds a new class instance per test, so each test gets its own Commander started in the
 * constructor and stopped in Dispose. Every event carries this instance's NVR id, so reads
 * filtered on it see only this test's rows. One test skips Commander and runs DataResourceWorker
 * directly against a temporary database file.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Xml;
using DataResource;
using Transaction;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The SQLite event store through Commander, as a host calls it.
    /// </summary>
    public class SQLiteCommanderTests : IDisposable
    {
        readonly Commander _commander = new Commander();
        // Each test stores its events under its own NVR so that the shared database file does not mix them.
        readonly string _nvr = Guid.NewGuid().ToString("N");

        public SQLiteCommanderTests()
        {
            // Start must reply with status 200 before any Command; otherwise every test fails
            // while it is being constructed.
            Assert.Contains("status=\"200\"", _commander.Start("SQLite"));
        }

        public void Dispose()
        {
            // This also runs after StopAnswersOkAndLaterCommandsAre504 has already stopped the
            // commander, so a second Stop must not throw for that test to pass.
            _commander.Stop();
        }

        /// <summary>
        /// LocalTime is in milliseconds: the part test reads 1002400 as falling in second 1002.
        /// </summary>
        string Event(string device, string type, long localTime)
        {
            return $"<Event><NvrID>{_nvr}</NvrID><NvrBrand>B</NvrBrand><DeviceID>{device}</DeviceID><DeviceBrand>DB</DeviceBrand>" +
                   $"<DeviceModel>M</DeviceModel><Sender>S</Sender><LocalTime>{localTime}</LocalTime><Type>{type}</Type><Operator>op</Operator></Event>";
        }

        /// <summary>
        /// A missing status attribute gives an empty string, and a reply that is not XML throws
        /// XmlException.
        /// </summary>
        internal static string Status(string reply)
        {
            var doc = new XmlDocument();
            doc.LoadXml(reply);
            return doc.DocumentElement.GetAttribute("status");
        }

        [Fact]
        public void StopAnswersOkAndLaterCommandsAre504()
        {
            Assert.Equal("200", Status(_commander.Stop()));
            Assert.Equal("504", Status(_commander.Command("AddEvent", 1, Event("1", "Motion", 1000))));
        }

        [Fact]
        public void AddedEventsAreReadBackByNvrDeviceAndType()
        {
            // Three events differ by device, by type and by the numeric argument, so each filter
            // in the read below removes exactly one of them.
            Assert.Equal("200", Status(_commander.Command("AddEvent", 1, Event("1", "Motion", 1000))));
            Assert.Equal("200", Status(_commander.Command("AddEvent", 1, Event("2", "Motion", 2000))));
            Assert.Equal("200", Status(_commander.Command("AddEvent", 2, Event("1", "VideoLoss", 3000))));

            // Repeated Type elements act as alternatives: Motion or Alarm. Device 2 fails the
            // DeviceId filter and VideoLoss fails the Type filter, leaving only the 1000 ms event.
            string reply = _commander.Command("ReadEventByCondition", 1,
                $"<Request><StartTime>0</StartTime><EndTime>5000</EndTime><NVRId>{_nvr}</NVRId><DeviceId>1</DeviceId><Type>Motion</Type><Type>Alarm</Type></Request>");

            var doc = new XmlDocument();
            doc.LoadXml(reply);
            Assert.Equal("200", doc.DocumentElement.GetAttribute("status"));
            XmlNodeList events = doc.SelectNodes("/Events/Event");
            Assert.Equal(1, events.Count);
            Assert.Equal("1000", events[0]["LocalTime"].InnerText);
            Assert.Equal("Motion", events[0]["Type"].InnerText);
        }

        [Fact]
        public void ReadByConditionComparesTimesAsNumbers()
        {
            // As text, "10000" sorts before "950" and "900" after it, so a text comparison would
            // pick the wrong event; as numbers only 10000 lies in 950..20000.
            _commander.Command("AddEvent", 1, Event("1", "Motion", 900));
            _commander.Command("AddEvent", 1, Event("1", "Motion", 10000));

            string reply = _commander.Command("ReadEventByCondition", 1,
                $"<Request><StartTime>950</StartTime><EndTime>20000</EndTime><NVRId>{_nvr}</NVRId></Request>");

            var doc = new XmlDocument();
            doc.LoadXml(reply);
            Assert.Equal(1, doc.SelectNodes("/Events/Event").Count);
            Assert.Equal("10000", doc.SelectSingleNode("/Events/Event/LocalTime").InnerText);
        }

        /// <summary>
        /// A null nvr means this test's NVR, while an empty string sends an empty NVRId element.
        /// </summary>
        string Parts(string start, string end, string part, string nvr = null, string device = "7", string ev = "Motion")
        {
            return _commander.Command("ReadEventPartByCondition", 1,
                $"<Request><StartTime>{start}</StartTime><EndTime>{end}</EndTime><NVRId>{nvr ?? _nvr}</NVRId><DeviceId>{device}</DeviceId><Event>{ev}</Event><Part>{part}</Part></Request>");
        }

        [Fact]
        public void PartsAreTheRunLengthCodeOfSlicesHoldingEvents()
        {
            _commander.Command("AddEvent", 1, Event("7", "Motion", 1002400));

            var doc = new XmlDocument();
            // The reply text gives the state of the first slice (0 = no event) and then the
            // lengths of alternating runs: "0-1-2-1" is 1 empty slice, 2 with events and 1 empty.
            doc.LoadXml(Parts("1000000", "1004000", "4"));
            Assert.Equal("200", doc.DocumentElement.GetAttribute("status"));
            // Slices 1000-1001, 1001-1002, 1002-1003, 1003-1004 s: the event's second touches the middle two.
            Assert.Equal("0-1-2-1", doc.DocumentElement.InnerText);

            // Device 8 has no events, so all four slices fall into one empty run.
            doc.LoadXml(Parts("1000000", "1004000", "4", device: "8"));
            Assert.Equal("0-4", doc.DocumentElement.InnerText);

            // Slices of 4 s: the event's second lies wholly inside the first.
            doc.LoadXml(Parts("1000000", "1008000", "2"));
            // The first slice holds the event, so the code starts with 1, followed by one run of 1
            // slice with events and one run of 1 empty slice.
            Assert.Equal("1-1-1", doc.DocumentElement.InnerText);
        }

        [Fact]
        public void AddsAfterAnyReadAreStoredAndFailedAddsAnswer500()
        {
            // A read that stops at bad XML leaves the query connection open.
            Assert.Equal("511", Status(_commander.Command("ReadEventByCondition", 1, "<Request>")));
            Assert.Equal("200", Status(_commander.Command("AddEvent", 1, Event("1", "Motion", 1000))));
            // A LocalTime of "soon" is not a number, so the add fails with 500 and stores nothing.
            Assert.Equal("500", Status(_commander.Command("AddEvent", 1, Event("1", "Motion", 2000).Replace(">2000<", ">soon<"))));

            var doc = new XmlDocument();
            doc.LoadXml(_commander.Command("ReadEventByCondition", 1,
                $"<Request><StartTime>0</StartTime><EndTime>5000</EndTime><NVRId>{_nvr}</NVRId></Request>"));
            // Only the 1000 ms event is stored: the failed add leaves no row behind.
            Assert.Equal(1, doc.SelectNodes("/Events/Event").Count);
        }

        [Fact]
        public void SQLiteWorkerRunsCommandsAndBoundQueriesOneAfterAnother()
        {
            // GetTempFileName creates an empty file, which SQLite opens as a new, empty database.
            string file = Path.GetTempFileName();
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                var worker = new DataResourceWorker { DatabaseType = DatabaseType.SQLite, ConnectionSQLite = connection };
                worker.ExcuteCommand("create table t (v text)");
                // Dictionary keys omit the @ used in the SQL text; each pair binds to the
                // parameter of the same name.
                worker.ExcuteCommand("insert into t values (@v)", new Dictionary<string, string> { { "v", "a" } });
                worker.ExcuteCommand("insert into t values (@v)", new Dictionary<string, string> { { "v", "b" } });

                Assert.Equal("b", worker.QueryCommand("select v from t where v = @v", new Dictionary<string, string> { { "v", "b" } }).Rows[0]["v"]);
            }
            // The file is deleted only after the using block has disposed the connection.
            File.Delete(file);
        }

        [Fact]
        public void EachMissingPartFieldAnswersItsOwn500()
        {
            // An empty StartTime is reported as "No duration.", and each other empty field gets
            // its own message.
            Assert.Contains("No duration.", Parts("", "1", "4"));
            Assert.Contains("No NVR ID.", Parts("0", "1", "4", nvr: ""));
            Assert.Contains("No DEVICE ID.", Parts("0", "1", "4", device: ""));
            Assert.Contains("No Event.", Parts("0", "1", "4", ev: ""));
            Assert.Equal("500", Status(Parts("0", "1", "4", ev: "")));
        }

        [Fact]
        public void BadRequestsAnswerTheirCodes()
        {
            // The numeric argument is rejected with 502 at 0 and at 65, while the other tests pass
            // 1 and 2.
            Assert.Equal("502", Status(_commander.Command("AddEvent", 0, Event("1", "Motion", 1))));
            Assert.Equal("502", Status(_commander.Command("AddEvent", 65, Event("1", "Motion", 1))));
            // An empty body answers 501, but a body that is unclosed XML answers 511.
            Assert.Equal("501", Status(_commander.Command("AddEvent", 1, "")));
            Assert.Equal("501", Status(_commander.Command("ReadEventByCondition", 1, "")));
            Assert.Equal("511", Status(_commander.Command("ReadEventByCondition", 1, "<Request>")));
        }
    }
}
