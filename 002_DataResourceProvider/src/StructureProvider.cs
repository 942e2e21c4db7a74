using System.Xml;
using DataResource;

namespace DataResourceProvider
{
    /// <summary>
    /// Backed by ushort, so the members take the values 0 through 6 in the order they are declared.
    /// </summary>
    public enum DatabaseStructure : ushort
    {
        ReportDailyExceptionByRegister,
        Transaction,
        TransactionException,
        TransactionItem,
        TransactionLog,
        TransactionParsedLog,
        TransactionTag
    }

    /// <summary>
    /// Each XML-returning method answers with a Result element whose status attribute holds 200 on
    /// success or a 5xx code on failure.
    /// </summary>
    public interface IBackupManager
    {
        XmlDocument BackupTransaction(XmlDocument xmlDoc);
        XmlDocument RestoreTransaction(XmlDocument xmlDoc);
        XmlDocument RemoveDatabase(XmlDocument xmlDoc);
        XmlDocument RemoveSelectCaseTable(XmlDocument xmlDoc);
        System.IO.FileStream LoadBackupFileByName(XmlDocument xmlDoc);
        XmlDocument UpdateKeepMonth(XmlDocument xmlDoc);
        XmlDocument ReadKeepMonth();
    }
}
