/*
 * Declares the XML-in, XML-out contract for backup, restore, database removal, keep-month settings
 * and opening a backup file; its backup and restore members take no connection string.
 */
using System.Xml;
using DataResource;

namespace DataResourceProvider
{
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
