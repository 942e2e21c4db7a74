/*
 * XML-serialisable query filter with a Criteria root: a start time, an end time and the event ids
 * to match.
 */
using System.Xml.Serialization;

namespace EventTransaction
{
    [XmlRoot("Criteria")]
    public class QueryEventCriteria
    {
        [XmlElement("start")]
        public ulong StartTime { get; set; }

        [XmlElement("end")]
        public ulong EndTime { get; set; }

        [XmlElement("eventId")]
        public int[] EventIds { get; set; }
    }
}
