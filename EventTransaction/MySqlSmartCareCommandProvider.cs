/*
 * After an EventLog row is inserted, the same command returns the new row's identity through
 * select @@identity instead of reading sqlite_sequence.
 */
namespace EventTransaction
{
    internal class MySqlSmartCareCommandProvider : SmartCareCommandProvider
    {
        public override string CreateEventLog
        {
            get
            {
                return @"Insert into EventLog(LID, TID, SmartCareId, IP, MAC, EventId, Description, Timestamp) values(@LID, @TID, @SmartCareId, @IP, @MAC, @EventId, @Description, @Timestamp);select @@identity;";
            }
        }
    }
}
