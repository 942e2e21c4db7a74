/*
 * Archives and restores MySQL data through dump files kept in the server's data directory, which
 * is read each time from SHOW VARIABLES 'datadir' and used as a plain path prefix. Backup walks
 * back month by month from a cutoff set by the keep-month setting, dumps each month's per-day
 * tables with MySqlBackup into one file, then drops them. Restore and removal take a file name
 * whose part before the first dot is the database name. The keep-month value lives in the first
 * row of cms.eventbackup and falls back to 3 when no row or value exists. Working methods answer
 * with one Result element carrying a status attribute and a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;
using DataResource;
using MySqlConnector;
namespace DataResourceProvider
{
    /// <summary>
    /// QueryCommand, ExcuteCommand and the Tables list come from DataResourceWorker; dump and
    /// import instead open their own MySqlConnection from the passed connection string.
    /// </summary>
    public class BackupMySQLManager : DataResourceWorker, IBackupManager
    {
        /// <summary>
        /// Status 200 is returned even when single months fail, with each month's outcome appended
        /// to the message; 500 only comes from an exception outside the per-month loop.
        /// </summary>
        public XmlDocument BackupTransaction(System.Xml.XmlDocument xmlDoc, string connectionString)
        {
            XmlDocument root = new System.Xml.XmlDocument();
            XmlElement element = root.CreateElement("Result");
            root.AppendChild(element);
            string keepMonth = "3";
            try
            {
                string UTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "UTC");
                DataTable keepMonthTable = this.QueryCommand("Select keepmonth from cms.eventbackup limit 0,1", null);
                if (keepMonthTable.Rows.Count > 0)
                {
                    keepMonth = keepMonthTable.Rows[0]["keepmonth"].ToString();
                }
                if (string.IsNullOrEmpty(keepMonth))
                {
                    keepMonth = "3";
                }
                DateTime backupDate = this.ConvertIntDatetime(UTC);
                DateTime keepMonthFromDate = backupDate.AddMonths((Convert.ToInt16(keepMonth) + 1) * -1);
                DateTime keepDate = new DateTime(keepMonthFromDate.Year, keepMonthFromDate.Month, 1);
                // The Value column of this result is concatenated directly with the file name, so
                // any separator must already end the datadir value.
                DataTable result = this.QueryCommand("show variables like 'datadir'; ", null);
                if (result.Rows.Count == 0)
                {
                    element.SetAttribute("status", "500");
                    element.InnerText = "Can't find backup path.";
                    return root;
                }
                string msg = string.Empty;
                // Covers 24 months from keepDate backwards inclusive; anything older is never
                // looked at.
                for (int k = 0; k < 24; k++)
                {
                    DateTime monthDate = keepDate.AddMonths(k * -1);
                    string name = string.Format("trans_{0}_{1}.sql", monthDate.Year, Utility.AddZeroToNumber(monthDate.Month.ToString(), 2));
                    // For k == 0 finalDay becomes the month's length minus one (30 days gives 29);
                    // other months use 31 and rely on the month-change break.
                    int finalDay = 31;
                    if (k == 0)
                    {
                        DateTime nextMonth = monthDate.AddMonths(1);
                        finalDay = nextMonth.AddDays(-2).Day;
                    }
                    List<string> tableNames = new List<string>();
                    // j starts at 0 on day 1, so the loop spans days 1 to finalDay + 1, which for
                    // k == 0 is exactly the whole month.
                    for (int j = 0; j <= finalDay; j++)
                    {
                        DateTime dayDate = monthDate.AddDays(j);
                        if (dayDate.Month != monthDate.Month)
                        {
                            break;
                        }
                        string dayString = string.Format("_{0}_{1}_{2}", dayDate.Year, Utility.AddZeroToNumber(dayDate.Month.ToString(), 2), Utility.AddZeroToNumber(dayDate.Day.ToString(), 2));
                        foreach (string table in Tables)
                        {
                            // Each prefix in Tables gets a _YYYY_MM_DD suffix, e.g.
                            // prefix_YYYY_MM_DD, built from Utility.AddZeroToNumber with width 2.
                            string tableName = string.Format("{0}{1}", table, dayString);
                            // Names not found in information_schema are skipped; found ones are
                            // lowercased and that lowercased form is what is exported and dropped.
                            DataTable checkExist = this.QueryCommand("SELECT 1 FROM information_schema.tables WHERE TABLE_NAME = @Name ", new Dictionary<string, string> { { "Name", tableName } });
                            if (checkExist.Rows.Count == 0)
                            {
                                continue;
                            }
                            tableNames.Add(tableName.ToLower());
                        }
                    }
                    // A month with no existing tables writes no file and adds nothing to msg.
                    if (tableNames.Count <= 0)
                    {
                        continue;
                    }
                    try
                    {
                        using (MySqlConnection connection = new MySqlConnection(connectionString))
                        using (MySqlCommand command = new MySqlCommand { Connection = connection })
                        using (MySqlBackup backup = new MySqlBackup(command))
                        {
                            connection.Open();
                            backup.ExportInfo.TablesToBeExportedList = tableNames;
                            backup.ExportToFile(string.Format("{0}{1}", result.Rows[0]["Value"], name));
                        }
                        // The drops run only after the export has returned without an exception; a
                        // failed export jumps to the catch and leaves that month's tables in
                        // place.
                        foreach (string dropTableName in tableNames)
                        {
                            this.ExcuteCommand(string.Format("Drop Table cms.{0};", dropTableName), null);
                        }
                        msg += " [OK] ";
                    }
                    catch (Exception ex)
                    {
                        // A failure is recorded for this month only and the loop continues with
                        // the next, older month.
                        msg += string.Format(" [Fail - {0}] ", ex.Message);
                    }
                }
                element.SetAttribute("status", "200");
                // "Drop 0 file." appears only when no month had any tables to export.
                element.InnerText = string.Format("Backup database before {0} months ago : {1}", keepMonth, string.IsNullOrEmpty(msg) ? "Drop 0 file." : msg);
                return root;
            }
            catch (Exception ex)
            {
                element.SetAttribute("status", "500");
                element.InnerText = ex.Message;
                return root;
            }
        }

        /// <summary>
        /// This single-argument overload returns null and does no work; the overload taking a
        /// connection string does the backup.
        /// </summary>
        public XmlDocument BackupTransaction(XmlDocument xmlDoc)
        {
            return null;
        }

        /// <summary>
        /// Success returns status 200 with empty text; 502 means no name, 503 a refused name, 500 a
        /// missing datadir or any exception.
        /// </summary>
        public XmlDocument RestoreTransaction(System.Xml.XmlDocument xmlDoc, string connectionString)
        {
            XmlDocument root = new System.Xml.XmlDocument();
            XmlElement element = root.CreateElement("Result");
            root.AppendChild(element);
            try
            {
                string fileName = Xml.GetFirstElementsValueByTagName(xmlDoc, "FileName");
                // Only the text before the first dot is used, e.g. "trans_YYYY_MM.sql" restores
                // into database trans_YYYY_MM and "a.b.sql" into a.
                string restoreDBName = fileName.Split('.')[0];
                if (string.IsNullOrEmpty(restoreDBName))
                {
                    element.SetAttribute("status", "502");
                    element.InnerText = "No name.";
                    return root;
                }
                // As in RemoveDatabase, these two database names are never restored over.
                if (string.Equals(restoreDBName, "pts", StringComparison.OrdinalIgnoreCase) || string.Equals(restoreDBName, "PTS_SelectedCase", StringComparison.OrdinalIgnoreCase))
                {
                    element.SetAttribute("status", "503");
                    element.InnerText = "Invalid name.";
                    return root;
                }
                DataTable result = this.QueryCommand("show variables like 'datadir'; ", null);
                if (result.Rows.Count == 0)
                {
                    element.SetAttribute("status", "500");
                    element.InnerText = "Can't find backup path.";
                    return root;
                }
                // Backticks inside the name are doubled so the whole name stays one quoted
                // identifier.
                this.ExcuteCommand(string.Format("CREATE DATABASE IF NOT EXISTS `{0}`;", restoreDBName.Replace("`", "``")), null);
                // Keeps everything before the first case-sensitive "database=" and appends the new
                // name, so options after it are lost; without that text IndexOf gives -1,
                // Substring throws and the caller gets 500.
                string restoreConnectionString = string.Format("{0}database={1}", connectionString.Substring(0, connectionString.IndexOf("database=")), restoreDBName);
                string fullFileName = string.Format("{0}{1}", result.Rows[0]["Value"], fileName);
                using (MySqlConnection connection = new MySqlConnection(restoreConnectionString))
                using (MySqlCommand command = new MySqlCommand { Connection = connection })
                using (MySqlBackup backup = new MySqlBackup(command))
                {
                    connection.Open();
                    backup.ImportFromFile(fullFileName);
                }
                element.SetAttribute("status", "200");
                return root;
            }
            catch (Exception ex)
            {
                element.SetAttribute("status", "500");
                element.InnerText = ex.Message;
                return root;
            }
        }
        /// <summary>
        /// Returns null; restores go through the overload taking a connection string.
        /// </summary>
        public XmlDocument RestoreTransaction(XmlDocument xmlDoc)
        {
            return null;
        }
        public XmlDocument RemoveDatabase(System.Xml.XmlDocument xmlDoc)
        {
            XmlDocument root = new System.Xml.XmlDocument();
            XmlElement element = root.CreateElement("Result");
            root.AppendChild(element);
            try
            {
                string fileName = Xml.GetFirstElementsValueByTagName(xmlDoc, "FileName");
                // Same naming rule as restore: the part of the file name before the first dot is
                // the database dropped.
                string removeDBName = fileName.Split('.')[0];
                if (string.IsNullOrEmpty(removeDBName))
                {
                    element.SetAttribute("status", "502");
                    element.InnerText = "No name.";
                    return root;
                }
                // These two database names are refused by name, in any letter case, before any drop
                // is issued.
                if (string.Equals(removeDBName, "pts", StringComparison.OrdinalIgnoreCase) || string.Equals(removeDBName, "PTS_SelectedCase", StringComparison.OrdinalIgnoreCase))
                {
                    element.SetAttribute("status", "503");
                    element.InnerText = "Invalid name.";
                    return root;
                }
                // Backticks are doubled as in RestoreTransaction so the name is sent as one quoted
                // identifier.
                this.ExcuteCommand(string.Format("Drop Database `{0}`", removeDBName.Replace("`", "``")), null);
                element.SetAttribute("status", "200");
                return root;
            }
            catch (Exception ex)
            {
                element.SetAttribute("status", "500");
                element.InnerText = ex.Message;
                return root;
            }
        }
        /// <summary>
        /// Returns null and removes nothing.
        /// </summary>
        public XmlDocument RemoveSelectCaseTable(System.Xml.XmlDocument xmlDoc)
        {
            return null;
        }
        /// <summary>
        /// Returns null when there is no datadir, the path leaves that folder, or anything throws;
        /// otherwise the caller owns the returned stream and must dispose it.
        /// </summary>
        public System.IO.FileStream LoadBackupFileByName(System.Xml.XmlDocument xmlDoc)
        {
            try
            {
                // The base folder is the server's datadir, where Backup and Restore keep their files.
                DataTable result = this.QueryCommand("show variables like 'datadir'; ", null);
                if (result.Rows.Count == 0)
                {
                    return null;
                }
                string fileName = Xml.GetFirstElementsValueByTagName(xmlDoc, "FileName");
                object path = result.Rows[0]["Value"];
                string basePath = Convert.ToString(path);
                // Ends with exactly one separator so the prefix test cannot accept a sibling
                // folder, e.g. base /data/ rejects /data2/x; an empty datadir falls back to the
                // current directory.
                string baseFolder = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                    .TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                // GetFullPath resolves ".." segments before the check, so a name like ../x lands
                // outside baseFolder and is refused.
                string fullPath = System.IO.Path.GetFullPath(string.Format("{0}{1}", path, fileName));
                if (!IsInsideFolder(fullPath, baseFolder))
                {
                    return null;
                }
                // FileMode.Create creates the file or truncates an existing one, and the stream is
                // write-only.
                return new System.IO.FileStream(fullPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Length must be strictly greater, so the base folder itself is rejected; the prefix match
        /// ignores letter case.
        /// </summary>
        private static bool IsInsideFolder(string fullPath, string baseFolder)
        {
            return fullPath.Length > baseFolder.Length
                && fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// The value is stored without validation; BackupTransaction later parses it with
        /// Convert.ToInt16, so a non-numeric value makes backups answer 500.
        /// </summary>
        public XmlDocument UpdateKeepMonth(System.Xml.XmlDocument xmlDoc)
        {
            XmlDocument root = new System.Xml.XmlDocument();
            XmlElement element = root.CreateElement("Result");
            root.AppendChild(element);
            try
            {
                //判斷參數
                string keepMonth = Xml.GetFirstElementsValueByTagName(xmlDoc, "KeepMonth");
                //查詢現在的設定值
                DataTable result = this.QueryCommand("Select keepmonth from cms.eventbackup limit 0,1", null);
                // With no row a new one is inserted; otherwise every row with keepmonth > -1 gets
                // the new value.
                if (result.Rows.Count == 0)
                {
                    string insertExecuteCommand = "Insert into cms.eventbackup(keepmonth) Values(@KeepMonth) ";
                    this.ExcuteCommand(insertExecuteCommand, new Dictionary<string, string>() { { "KeepMonth", keepMonth } });

                }
                else
                {
                    string updateExecuteCommand = "Update cms.eventbackup set keepmonth = @KeepMonth where keepmonth > -1";
                    this.ExcuteCommand(updateExecuteCommand, new Dictionary<string, string>() { { "KeepMonth", keepMonth } });
                }
                element.InnerText = keepMonth;
                element.SetAttribute("status", "200");
                return root;
            }
            catch (Exception ex)
            {
                element.SetAttribute("status", "500");
                element.InnerText = ex.Message;
                return root;
            }
        }
        /// <summary>
        /// With no row it answers 3 and inserts 3, so the stored value matches BackupTransaction's
        /// default.
        /// </summary>
        public XmlDocument ReadKeepMonth()
        {
            XmlDocument root = new System.Xml.XmlDocument();
            XmlElement element = root.CreateElement("Result");
            root.AppendChild(element);
            try
            {
                DataTable result = this.QueryCommand("Select keepmonth from cms.eventbackup limit 0,1", null);
                if (result.Rows.Count == 0)
                {
                    element.InnerText = "3";
                    string insertExecuteCommand = "Insert into cms.eventbackup(keepmonth) Values(@KeepMonth) ";
                    this.ExcuteCommand(insertExecuteCommand, new Dictionary<string, string>() { { "KeepMonth", "3" } });
                }
                else
                {
                    element.InnerText = result.Rows[0]["keepmonth"].ToString();
                }
                element.SetAttribute("status", "200");
                return root;
            }
            catch (Exception ex)
            {
                element.SetAttribute("status", "500");
                element.InnerText = ex.Message;
                return root;
            }
        }
    }
}
