using System;
using System.Data.SQLite;
using System.Xml;
using DataResource;
using DataResourceProvider;

namespace Transaction
{
    /// <summary>
    /// Caches one worker of each kind per instance, all bound to the connection that was present
    /// when each worker was first created.
    /// </summary>
    public class SQLiteDataService : IDisposable
    {
        public DatabaseType DatabaseType;
        /// <summary>
        /// Workers capture this at first creation. Assigning a new connection later does not reach
        /// workers that already exist.
        /// </summary>
        public SQLiteConnection SQLiteConnection;

        private bool _disposed;

        private AddEvent _addTransaction = null;
        private QueryEvent _queryTransaction = null;
        private SearchCondition _searchCondition = null;
        private ExceptionManager _exceptionManager = null;
        private RepairManager _repairManager = null;
        private DataResourceWorker _dataResourceWorker = null;

        public SQLiteDataService()
        {
            _disposed = false;
        }

        /// <summary>
        /// Exceptions thrown while disposing are swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A second call does nothing because of _disposed. The connection itself is never disposed
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_addTransaction != null) _addTransaction.Dispose();
                    if (_queryTransaction != null) _queryTransaction.Dispose();
                    if (_searchCondition != null) _searchCondition.Dispose();
                    if (_exceptionManager != null) _exceptionManager.Dispose();
                    if (_repairManager != null) _repairManager.Dispose();
                    if (_dataResourceWorker != null) _dataResourceWorker.Dispose();

                    Console.WriteLine("Object disposed.");
                }

                // Cleared even on the finalizer path, so a later Create call builds new workers.
                _addTransaction = null;
                _queryTransaction = null;
                _searchCondition = null;
                _exceptionManager = null;
                _repairManager = null;
                _dataResourceWorker = null;

                _disposed = true;
            }
        }

        /// <summary>
        /// Returns the add worker's status. The caller treats "200 OK" as success.
        /// </summary>
        public string CreateEvent(XmlDocument xmlDoc)
        {
            AddEvent addDataResourceWorker = CreateAddEventDataResourceWorker();
            return addDataResourceWorker.CreateEventByXml(xmlDoc);
        }

        public void RemoveUnuseTransactionIndex()
        {
            AddEvent addDataResourceWorker = CreateAddEventDataResourceWorker();
            addDataResourceWorker.RemoveUnuseTransactionIndex();
        }

        public string ReadEventByCondition(XmlDocument xmlDoc)
        {
            QueryEvent queryDataResourceWorker = CreateQueryEventResourceWorker();
            return queryDataResourceWorker.ReadEventByCondition(xmlDoc);
        }

        public XmlDocument ReadEventPartByCondition(XmlDocument xmlDoc)
        {
            QueryEvent queryDataResourceWorker = CreateQueryEventResourceWorker();
            return queryDataResourceWorker.ReadEventPartByCondition(xmlDoc);
        }

        /// <summary>
        /// Called by the command path when an add fails with a damaged-table message.
        /// </summary>
        public string RepairTables()
        {
            RepairManager repairResourceWorker = CreateRepairResourceWorker();
            return repairResourceWorker.RepairTables();
        }

        public AddEvent CreateAddEventDataResourceWorker()
        {
            // Lazily created on first use and reused after that.
            var v = _addTransaction ?? (_addTransaction = new AddEvent()
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
            return v;
        }

        private QueryEvent CreateQueryEventResourceWorker()
        {
            var v = _queryTransaction ?? (_queryTransaction = new QueryEvent()
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
            return v;
        }

        public RepairManager CreateRepairResourceWorker()
        {
            var v = _repairManager ?? (_repairManager = new RepairManager()
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
            return v;
        }

        public DataResourceWorker CreateDataResourceWorker()
        {
            var v = _dataResourceWorker ?? (_dataResourceWorker = new DataResourceWorker
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
            return v;
        }
    }
}
