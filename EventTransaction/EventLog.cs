/*
 * Extends the EventLogBase record with SmartCare id, IP address and MAC address strings, each a
 * plain get/set over a private field. The four-argument constructor copies the base record's five
 * core values, so an existing event can be enriched with where it came from.
 */
using System;
using System.Data.SqlClient;

namespace EventTransaction
{
    public class EventLog : EventLogBase
    {
        public EventLog()
        {

        }

        /// <summary>
        /// A null eventLogBase throws NullReferenceException while the base call's arguments are
        /// read.
        /// </summary>
        public EventLog(string smartCareId, string ip, string mac, EventLogBase eventLogBase)
            : base(eventLogBase.Id, eventLogBase.Level, eventLogBase.Type, eventLogBase.Description, eventLogBase.Timestamp)
        {
            this.SmartCareId = smartCareId;
            this.IpAddress = ip;
            this.MacAddress = mac;
        }

        private string _SmartCareId;
        public string SmartCareId
        {
            get { return _SmartCareId; }
            set { _SmartCareId = value; }
        }

        private string _IpAddress;
        public string IpAddress
        {
            get { return _IpAddress; }
            set { _IpAddress = value; }
        }

        private string _MacAddress;
        public string MacAddress
        {
            get { return _MacAddress; }
            set { _MacAddress = value; }
        }


    }

}
