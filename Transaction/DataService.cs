/*
 * Forwards XML requests to SQL Server data workers. Each public method builds a fresh worker
 * through a private factory, copying the current DatabaseType and SqlConnection fields into it,
 * then passes the XmlDocument through and returns the worker's reply unchanged. Because nothing is
 * cached, the two public fields must be set before any call, and a change to them applies from the
 * next call on. Requests go to five kinds of worker: event add, event query, search conditions,
 * exception cases with their comments, and backup; CreateDataResourceWorker also hands a general
 * worker to callers.
 */
using System.Data.SqlClient;
using System.Xml;
using DataResource;
using DataResourceProvider;

namespace Transaction
{
    public class DataService
    {
        /// <summary>
        /// Both fields are read at each call, not at construction; an unset SqlConnection reaches
        /// the worker as null.
        /// </summary>
        public DatabaseType DatabaseType;
        public SqlConnection SqlConnection;

        /// <summary>
        /// The worker call is CreateEventByXml, which returns a string rather than an XmlDocument
        /// like most methods here.
        /// </summary>
        public string CreateTransaction(XmlDocument xmlDoc)
        {
            AddEvent addDataResourceWorker = CreateAddTransactionDataResourceWorker();
            return addDataResourceWorker.CreateEventByXml(xmlDoc);
        }

        /// <summary>
        /// Uses the same kind of add worker as CreateTransaction, but with no input and no reply.
        /// </summary>
        public void RemoveUnuseTransactionIndex()
        {
            AddEvent addDataResourceWorker = CreateAddTransactionDataResourceWorker();
            addDataResourceWorker.RemoveUnuseTransactionIndex();
        }

        /// <summary>
        /// Despite its name, this forwards to the query worker's ReadEventByCondition, so it
        /// returns whatever that method returns for the given condition XML.
        /// </summary>
        public string ReadDailyReportByStationGroupByException(XmlDocument xmlDoc)
        {
            QueryEvent queryDataResourceWorker = CreateQueryTransactionResourceWorker();
            return queryDataResourceWorker.ReadEventByCondition(xmlDoc);
        }

        /// <summary>
        /// Each of the three search-condition methods gets a separate SearchCondition instance, so
        /// no state carries over from an add to a later read.
        /// </summary>
        public XmlDocument AddSearchTransactionCondition(XmlDocument xmlDoc)
        {
            SearchCondition searchCondition = CreateQuerySearchConditionResourceWorker();
            return searchCondition.AddSearchTransactionCondition(xmlDoc);
        }

        public XmlDocument ReadSearchTransactionCondition(XmlDocument xmlDoc)
        {
            SearchCondition searchCondition = CreateQuerySearchConditionResourceWorker();
            return searchCondition.ReadSearchTransactionCondition(xmlDoc);
        }

        public XmlDocument ReadSearchTransactionConditionById(XmlDocument xmlDoc)
        {
            SearchCondition searchCondition = CreateQuerySearchConditionResourceWorker();
            return searchCondition.ReadSearchTransactionConditionById(xmlDoc);
        }

        /// <summary>
        /// The six case methods share one pattern: a new ExceptionManager per call, the XML passed
        /// as is, and its XmlDocument reply returned.
        /// </summary>
        public XmlDocument AddExceptionCase(XmlDocument xmlDoc)
        {
            ExceptionManager exceptionManager = CreateQueryExceptionManagerResourceWorker();
            return exceptionManager.AddExceptionCase(xmlDoc);
        }

        public XmlDocument ReadCaseByCondition(XmlDocument xmlDoc)
        {
            ExceptionManager exceptionManager = CreateQueryExceptionManagerResourceWorker();
            return exceptionManager.ReadCaseByCondition(xmlDoc);
        }

        public XmlDocument ReadCaseById(XmlDocument xmlDoc)
        {
            ExceptionManager exceptionManager = CreateQueryExceptionManagerResourceWorker();
            return exceptionManager.ReadCaseById(xmlDoc);
        }

        public XmlDocument UpdateCaseById(XmlDocument xmlDoc)
        {
            ExceptionManager exceptionManager = CreateQueryExceptionManagerResourceWorker();
            return exceptionManager.UpdateCaseById(xmlDoc);
        }

        public XmlDocument AddExceptionCaseComment(XmlDocument xmlDoc)
        {
            ExceptionManager exceptionManager = CreateQueryExceptionManagerResourceWorker();
            return exceptionManager.AddExceptionCaseComment(xmlDoc);
        }

        public XmlDocument ReadCommentByCaseId(XmlDocument xmlDoc)
        {
            ExceptionManager exceptionManager = CreateQueryExceptionManagerResourceWorker();
            return exceptionManager.ReadCommentByCaseId(xmlDoc);
        }

        /// <summary>
        /// All backup, restore, retention and removal calls use BackupMSSQLManager whatever
        /// DatabaseType holds; here the type is only copied into the worker.
        /// </summary>
        public XmlDocument BackupTransaction(XmlDocument xmlDoc)
        {
            BackupMSSQLManager backupManager = CreateBackupResourceWorker();
            return backupManager.BackupTransaction(xmlDoc);
        }

        public XmlDocument UpdateKeepMonth(XmlDocument xmlDoc)
        {
            BackupMSSQLManager backupManager = CreateBackupResourceWorker();
            return backupManager.UpdateKeepMonth(xmlDoc);
        }

        /// <summary>
        /// Passes no XML; the reply comes entirely from the backup worker.
        /// </summary>
        public XmlDocument ReadKeepMonth()
        {
            BackupMSSQLManager backupManager = CreateBackupResourceWorker();
            return backupManager.ReadKeepMonth();
        }

        public XmlDocument RestoreTransaction(XmlDocument xmlDoc)
        {
            BackupMSSQLManager backupManager = CreateBackupResourceWorker();
            return backupManager.RestoreTransaction(xmlDoc);
        }

        public XmlDocument RemoveDatabase(XmlDocument xmlDoc)
        {
            BackupMSSQLManager backupManager = CreateBackupResourceWorker();
            return backupManager.RemoveDatabase(xmlDoc);
        }

        public XmlDocument RemoveSelectCaseTable(XmlDocument xmlDoc)
        {
            BackupMSSQLManager backupManager = CreateBackupResourceWorker();
            return backupManager.RemoveSelectCaseTable(xmlDoc);
        }

        /// <summary>
        /// The five private factories and the public one differ only in the worker type they build;
        /// each copies DatabaseType and SqlConnection through an object initializer.
        /// </summary>
        private AddEvent CreateAddTransactionDataResourceWorker()
        {
            return new AddEvent
            {
                DatabaseType = DatabaseType,
                SqlConnection = SqlConnection
            };
        }

        private QueryEvent CreateQueryTransactionResourceWorker()
        {
            return new QueryEvent
            {
                DatabaseType = DatabaseType,
                SqlConnection = SqlConnection
            };
        }

        private SearchCondition CreateQuerySearchConditionResourceWorker()
        {
            return new SearchCondition
            {
                DatabaseType = DatabaseType,
                SqlConnection = SqlConnection
            };
        }

        private ExceptionManager CreateQueryExceptionManagerResourceWorker()
        {
            return new ExceptionManager()
            {
                DatabaseType = DatabaseType,
                SqlConnection = SqlConnection
            };
        }

        private BackupMSSQLManager CreateBackupResourceWorker()
        {
            return new BackupMSSQLManager()
            {
                DatabaseType = DatabaseType,
                SqlConnection = SqlConnection
            };
        }

        /// <summary>
        /// Public, unlike the other factories, so callers can run commands on the same connection
        /// outside the forwarding methods.
        /// </summary>
        public DataResourceWorker CreateDataResourceWorker()
        {
            return new DataResourceWorker
            {
                DatabaseType = DatabaseType,
                SqlConnection = SqlConnection
            };
        }
    }
}
