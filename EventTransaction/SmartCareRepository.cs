/*
 * Reads, appends and purges event log rows through a DbProvider, which creates connections and
 * parameters, and a SmartCareCommandProvider, which supplies the SQL text. Each public method
 * opens its own connection, runs one command and closes the connection in its finally block, so no
 * connection is shared between calls. Every query row is turned into an EventLog by one
 * ordinal-based mapper, so each query text must return its columns in the same order. Every method
 * catches and drops exceptions. Reads return whatever was mapped before the failure, the insert
 * rolls back, and the delete returns 0.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using DataResource;

namespace EventTransaction
{
    internal class SmartCareRepository
    {
        private readonly DbProvider _dbProvider;
        private readonly SmartCareCommandProvider _commandProvider;

        public SmartCareRepository(DbProvider provider, SmartCareCommandProvider commandProvider)
        {
            _dbProvider = provider;
            _commandProvider = commandProvider;
        }

        public IList<EventLog> GetEventLog(ulong startTime, ulong endTime, params int[] eventIdCollection)
        {
            // GetEventLog never returns null: both this early exit and the normal path return a
            // list.
            if (eventIdCollection == null || !eventIdCollection.Any())
                return new List<EventLog>();

            var eventLog = new List<EventLog>();
            DbConnection connection = null;
            try
            {
                var i = 0;
                // Builds one parameter per id, named @id0, @id1 and so on in array order. The
                // counter i is captured by the lambda and advanced as ToArray enumerates, so ids
                // {5, 9} become @id0=5 and @id1=9. These names are passed to the command provider,
                // so the query text it builds refers to exactly these parameters.
                var parameters = eventIdCollection.Select(p => _dbProvider.CreateParameter("@id" + (i++), p)).ToArray();

                connection = _dbProvider.CreateConnection();
                connection.Open();

                var cmd = connection.CreateCommand();
                cmd.CommandText = _commandProvider.GetEventLog(parameters.Select(p => p.ParameterName).ToArray());
                
                cmd.Parameters.AddRange(parameters);

                // Both bounds are bound as invariant-culture strings rather than as numbers, so
                // their digits never depend on the thread culture.
                cmd.Parameters.Add(_dbProvider.CreateParameter("@startTime", startTime.ToString(CultureInfo.InvariantCulture)));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@endTime", endTime.ToString(CultureInfo.InvariantCulture)));

                var reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    var log = RowEventLogMapper(reader);
                    eventLog.Add(log);
                }
                // Not reached if a row fails to map. The empty catch then swallows the exception,
                // and the rows added before the failure are still returned.
                reader.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Only a connection that was actually created is closed. If CreateConnection
                // itself threw, connection is still null.
                if (connection != null)
                    connection.Close();
            }
           
            return eventLog;
        }

        public EventLog GetLastEventLog()
        {
            EventLog eventLog = null;
            DbConnection connection = null;
            try
            {
                connection = _dbProvider.CreateConnection();
                connection.Open();

                var cmd = connection.CreateCommand();
                cmd.CommandText = _commandProvider.GetLastEventLog;

                var reader = cmd.ExecuteReader();
                // Each row overwrites eventLog, so the result is the last row the query returns.
                // It is null when the query returns no rows or fails before mapping one.
                while (reader.Read())
                {
                    eventLog = RowEventLogMapper(reader);
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }

            return eventLog;
        }

        /// <summary>
        /// Maps by column ordinal, not by name: 0 level, 1 type, 2 SmartCareId, 3 IP address, 4 MAC
        /// address, 5 Id, 6 description, 7 timestamp. Only column 6 is checked for DBNull. The
        /// Int16 columns are cast straight to the enums, and column 7 goes through
        /// Convert.ToUInt64, so both numeric and numeric-string values convert.
        /// </summary>
        private static EventLog RowEventLogMapper(System.Data.IDataRecord reader)
        {
            return new EventLog
            {
                Description = reader.IsDBNull(6) ? null : reader.GetString(6),
                IpAddress = reader.GetString(3),
                Level = (EventLevel)reader.GetInt16(0),
                Type = (EventLogType)reader.GetInt16(1),
                MacAddress = reader.GetString(4),
                SmartCareId = reader.GetString(2),
                Id = reader.GetInt32(5),
                Timestamp = Convert.ToUInt64(reader[7])
            };
        }

        public void CreateEventLog(EventLog eventLog)
        {
            DbConnection connection = null;
            DbTransaction tx = null;
            try
            {
                connection = _dbProvider.CreateConnection();
                connection.Open();

                // The single insert runs inside a transaction so the catch block can roll it back.
                tx = connection.BeginTransaction();
                var cmd = connection.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = _commandProvider.CreateEventLog;

                // Level and Type are stored as their integer enum values, the reverse of the Int16
                // casts in RowEventLogMapper. Timestamp is sent as an invariant-culture string,
                // like the query bounds.
                cmd.Parameters.Add(_dbProvider.CreateParameter("@LID", (int)eventLog.Level));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@TID", (int)eventLog.Type));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@SmartCareId", eventLog.SmartCareId));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@IP", eventLog.IpAddress));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@MAC", eventLog.MacAddress));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@EventId", eventLog.Id));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@Description", eventLog.Description));
                cmd.Parameters.Add(_dbProvider.CreateParameter("@Timestamp", eventLog.Timestamp.ToString(CultureInfo.InvariantCulture)));

                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                tx.Commit();
            }
            catch (Exception)
            {
                // Rolls back only if BeginTransaction succeeded. The exception is not rethrown, so
                // the caller gets no signal that the insert failed.
                if (tx != null)
                    tx.Rollback();
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
        }

        /// <summary>
        /// Returns the number of rows the delete command reports; 0 on failure.
        /// </summary>
        public long DeleteExpiredEventLog(ulong expiredTimestamp)
        {
            long deletedTotal = 0;
            DbConnection connection = null;
            DbTransaction tx = null;
            try
            {
                connection = _dbProvider.CreateConnection();
                connection.Open();

                tx = connection.BeginTransaction();
                var cmd = connection.CreateCommand();
                cmd.Transaction = tx;
                cmd.CommandText = _commandProvider.DeleteExpiredEventLog;

                cmd.Parameters.Add(_dbProvider.CreateParameter("@Timestamp",
                    expiredTimestamp.ToString(CultureInfo.InvariantCulture)));

                // ExecuteNonQuery returns an int row count, boxed here. It is read back through
                // ToString and long.TryParse, and deletedTotal stays 0 if parsing fails.
                object result = cmd.ExecuteNonQuery();

                cmd.Parameters.Clear();
                // Commit runs before the count is read, so any non-zero count returned belongs to
                // a committed delete.
                tx.Commit();

                if (result != null)
                {
                    long.TryParse(result.ToString(), out deletedTotal);
                }
            }
            catch (Exception)
            {
                if (tx != null)
                    tx.Rollback();
            }
            finally
            {
                if (connection != null)
                    connection.Close();
            }
            return deletedTotal;
        }
    }
}
