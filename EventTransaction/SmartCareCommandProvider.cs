/*
 * Supplies the default SQL text for the EventLog table: the newest entry, an insert that reads the
 * new id back from sqlite_sequence, a delete of rows older than a cutoff, and a time-range query
 * filtered by event ids. Subclasses override single properties to change the dialect.
 */
namespace EventTransaction
{
    internal class SmartCareCommandProvider
    {
        public virtual string GetLastEventLog
        {
            get
            {
                return "Select LID, TID, SmartCareId, IP, MAC, EventId, Description, Timestamp from EventLog order by Timestamp desc limit 1;";
            }
        }
        public virtual string CreateEventLog
        {
            get
            {
                return @"Insert into EventLog(LID, TID, SmartCareId, IP, MAC, EventId, Description, Timestamp) values(@LID, @TID, @SmartCareId, @IP, @MAC, @EventId, @Description, @Timestamp);select seq from sqlite_sequence where name = 'EventLog';";
            }
        }

        public virtual string DeleteExpiredEventLog
        {
            get
            {
                return "Delete from EventLog where Timestamp < @Timestamp;";
            }
        }

        /// <summary>
        /// The ids are joined with commas and placed directly into the IN list, while startTime and
        /// endTime stay parameters. For example, {"3","7"} gives "in (3,7)", and an empty array
        /// gives "in ()".
        /// </summary>
        public virtual string GetEventLog(string[] args)
        {
            string result = string.Join(",", args);
            return string.Format("Select LID, TID, SmartCareId, IP, MAC, EventId, Description, Timestamp from EventLog where Timestamp >= @startTime and Timestamp <= @endTime and EventId in ({0});", result);
        }
    }
}
