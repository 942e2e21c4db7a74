/*
 * Hands out data workers for one SQLite connection, creating each kind on first request and
 * reusing it afterwards. Each worker copies DatabaseType and SQLiteConnection when it is built, so
 * these fields must be set before the first request, and later changes do not reach a worker
 * already cached. Dispose releases every worker created so far, and calling it a second time does
 * nothing.
 */
using System;
using System.Data.SQLite;
using System.Xml;
using DataResource;
using DataResourceProvider;

namespace Transaction
{
    public class SQLiteDataService : IDisposable
    {
        public DatabaseType DatabaseType;
        public SQLiteConnection SQLiteConnection;

        /// <summary>
        /// Set once Dispose(bool) has run, so later Dispose calls skip all work. The worker methods
        /// do not check it, so a call after Dispose builds a new worker.
        /// </summary>
        private bool _disposed;

        private AddEvent _addEvent = null;
        private QueryEvent _queryEvent = null;
        private SearchCondition _searchCondition = null;
        private ExceptionManager _exceptionManager = null;
        private RepairManager _repairManager = null;
        private DataResourceWorker _dataResourceWorker = null;

        public SQLiteDataService()
        {
            _disposed = false;
        }

        /// <summary>
        /// Any exception from disposing a worker is swallowed and SuppressFinalize is then skipped;
        /// because the throw comes before _disposed is set, a later Dispose tries again.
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

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Workers are disposed only on the explicit path, but the references are cleared
                // either way; SQLiteConnection itself is not disposed here.
                if (disposing)
                {
                    if (_addEvent != null) _addEvent.Dispose();
                    if (_queryEvent != null) _queryEvent.Dispose();
                    if (_searchCondition != null) _searchCondition.Dispose();
                    if (_exceptionManager != null) _exceptionManager.Dispose();
                    if (_repairManager != null) _repairManager.Dispose();
                    if (_dataResourceWorker != null) _dataResourceWorker.Dispose();

                    Console.WriteLine("Object disposed.");
                }

                _addEvent = null;
                _queryEvent = null;
                _searchCondition = null;
                _exceptionManager = null;
                _repairManager = null;
                _dataResourceWorker = null;

                _disposed = true;
            }
        }

        /// <summary>
        /// CreateEvent and RemoveUnuseTransactionIndex share the one cached add worker.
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

        /// <summary>
        /// Both reads share the one cached query worker; the part-read returns an XmlDocument
        /// instead of a string.
        /// </summary>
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

        public string RepairTables()
        {
            RepairManager repairResourceWorker = CreateRepairResourceWorker();
            return repairResourceWorker.RepairTables();
        }

        /// <summary>
        /// The ?? assignment builds the worker only when the field is null and stores it, so every
        /// later call returns that same instance.
        /// </summary>
        public AddEvent CreateAddEventDataResourceWorker()
        {
            return _addEvent ?? (_addEvent = new AddEvent()
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
        }

        private QueryEvent CreateQueryEventResourceWorker()
        {
            return _queryEvent ?? (_queryEvent = new QueryEvent()
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
        }

        public RepairManager CreateRepairResourceWorker()
        {
            return _repairManager ?? (_repairManager = new RepairManager()
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
        }

        /// <summary>
        /// Public, like the add and repair factories; SQLiteCommand uses it for its repair
        /// statements and its probe query.
        /// </summary>
        public DataResourceWorker CreateDataResourceWorker()
        {
            return _dataResourceWorker ?? (_dataResourceWorker = new DataResourceWorker
            {
                DatabaseType = DatabaseType,
                ConnectionSQLite = SQLiteConnection
            });
        }
    }
}
