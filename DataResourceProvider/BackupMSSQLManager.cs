/*
 * Backs up, restores and removes SQL Server transaction-history data, using values read from
 * request XML. BackupTransaction steps back month by month from the end of the keep period, copies
 * each existing day-suffixed PTS table into BackupTemp, backs BackupTemp up to a per-month .bak
 * file, then drops the tables named by that file's non-primary filegroups. RestoreTransaction and
 * RemoveDatabase act on a database named after a .bak file, RemoveSelectCaseTable drops one day's
 * PTS_SelectedCase tables, and UpdateKeepMonth and ReadKeepMonth manage the month count
 * BackupTransaction reads. Replies carry status 200, 500 on exceptions, or 501 to 503 on failed
 * checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using DataResource;
using System.Data.SqlClient;

namespace DataResourceProvider
{
    /// <summary>
    /// 備份管理
    /// </summary>
    public class BackupMSSQLManager : DataResourceWorker, IBackupManager
    {

        #region IBackupManager 成員

        /// <summary>
        /// 備份逾時的資料
        /// </summary>
        /// <param name="xmlDoc">UTC</param>
        /// <returns></returns>
        public XmlDocument BackupTransaction(XmlDocument xmlDoc)
        {
            // Built before the try so every exit, including the catch, returns the same Result
            // root with a status attribute.
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement root = theXmlDoc.CreateElement("Result");
            theXmlDoc.AppendChild(root);

            try
            {
                // The request's UTC value, converted by ConvertIntDatetime, is the reference time
                // the keep period counts back from.
                string utc = Xml.GetFirstElementsValueByTagName(xmlDoc, "UTC");
                // Default keep period of 3 months, used when TransactionBackup has no row or its
                // KeepMonth is empty.
                string keepMonth = "3";

                // 讀取 保留月份
                DataTable dt = QueryCommand("Select top 1 KeepMonth from TransactionBackup", null);
                if (dt.Rows.Count > 0)
                {
                    keepMonth = dt.Rows[0]["KeepMonth"].ToString();
                }

                if (string.IsNullOrEmpty(keepMonth))
                    keepMonth = "3";


                // Check Range
                DateTime nowDateTime = ConvertIntDatetime(utc);
                // Goes back KeepMonth + 1 months: with KeepMonth 3 and now in month M, this lands
                // in month M-4, so months M-3 to M are kept and M-4 is the newest month backed up.
                // A KeepMonth that Convert.ToInt16 can't parse throws and gives status 500.
                DateTime dateTime = nowDateTime.AddMonths((Convert.ToInt16(keepMonth) + 1) * -1);

                // Truncated to the first of the month so the day offsets below start at day 1.
                DateTime lastDateTime = new DateTime(dateTime.Year, dateTime.Month, 1);


                // 取得現在的路徑
                dt = QueryCommand(@"SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) as Path 
                                    FROM master.sys.master_files 
                                    WHERE database_id = 1 AND FILE_ID = 1", null);


                // 檢查地址
                if (dt.Rows.Count == 0)
                {
                    // The folder found from master.mdf is only tested for existence here; with no
                    // row the method answers 501 before any table is touched.
                    root.SetAttribute("status", "501");
                    root.InnerText = "Can't find any path for store database file.";
                    return theXmlDoc;
                }

                // Collects one ' [file - OK] ' or ' [file - Fail - message] ' entry per month that
                // had data; stays empty when no month had day tables.
                string result = string.Empty;

                // 處理逾時的每一個月份
                for (int month = 0; month < 24; month++)
                {
                    // 刪除Temp片區
                    ExcuteCommand("sp_drop_temp_table 'BackupTemp' ,1", null);

                    // 取得每個月的第一天
                    DateTime bakLastDateTime = lastDateTime.AddMonths(month * -1);

                    // 產生檔案名稱
                    string bakFileName = string.Format("trans_{0}_{1}.bak", bakLastDateTime.Year, Utility.AddZeroToNumber(bakLastDateTime.Month.ToString(), 2));
                    // Each of the 24 month passes first calls sp_drop_temp_table for BackupTemp
                    // and names its file trans_YYYY_MM.bak. It then walks day offsets 0 to 31 from
                    // the first of the month, stopping once the date falls in the next month, so a
                    // 30-day month stops at offset 30. For each day and each name in Tables it
                    // builds name + '_YYYY_MM_DD'. For example, TransactionLog with month 3 and
                    // day 7 gives TransactionLog_YYYY_03_07. Each name is recorded here once
                    // copied.
                    List<string> createNewTablename = new List<string>();
                    // 處理每一個月份的每一天
                    for (int day = 0; day <= 31; day++)
                    {
                        // 取得每一天
                        DateTime dayDate = bakLastDateTime.AddDays(day);

                        // 如果這天不屬於處理中的月份，就不處理他
                        if (dayDate.Month != bakLastDateTime.Month)
                            break;
                        // 尾碼
                        string suffix = string.Format("_{0}_{1}_{2}", dayDate.Year, Utility.AddZeroToNumber(dayDate.Month.ToString(), 2), Utility.AddZeroToNumber(dayDate.Day.ToString(), 2));
                        // 每個Table建立備份table，並且搬移資料進去
                        foreach (string tablename in Tables)
                        {
                            // 這天的資料表名稱
                            string newTablename = string.Format("{0}{1}", tablename, suffix);
                            // 查詢是否存在此資料表
                            DataTable checkTable = QueryCommand("Select 1 from PTS.sys.objects where name = @Name ", new Dictionary<string, string>() { { "Name", newTablename } });
                            // Only day tables that exist in PTS are copied; a missing one is
                            // skipped without error.
                            if (checkTable.Rows.Count == 0)
                                continue; // 不存在就跳過

                            // 建立Temp資料表
                            ExcuteCommand(string.Format("sp_create_copy_table '{0}', '{1}'", newTablename, tablename), null);

                            // 將資料匯入資料表
                            ExcuteCommand(string.Format("INSERT INTO BackupTemp.dbo.[{0}] SELECT * FROM PTS.dbo.{0}", newTablename), null);

                            // 紀錄列表，刪除
                            createNewTablename.Add(newTablename);
                        }
                    }

                    // 如果沒匯入資料就不匯出
                    if (createNewTablename.Count == 0)
                        continue;

                    // Per-month try: a failing backup is logged as Fail in the result text and the
                    // loop moves on to the next month instead of ending the method.
                    try
                    {
                        // 備份資料庫
                        ExcuteCommand(string.Format("backup Database [BackupTemp] to DISK = '{0}'", bakFileName), null);
                        // Reads the file list of the backup just written; each row with a
                        // non-empty, non-PRIMARY FileGroupName has a table of that name dropped
                        // and sp_remove_table_file run for it.
                        DataTable dtBackupFile = QueryCommand("RESTORE FILELISTONLY FROM DISK = @FILE", new Dictionary<string, string>() { { "FILE", bakFileName } });
                        foreach (DataRow dr in dtBackupFile.Rows)
                        {
                            // Errors on one filegroup are swallowed so the rest are still
                            // processed and the month is still recorded as OK.
                            try
                            {
                                // 主檔略過
                                if (dr["FileGroupName"].ToString() == "PRIMARY" || string.IsNullOrEmpty(dr["FileGroupName"].ToString()))
                                    continue;
                                // 刪除表與實體檔
                                ExcuteCommand(string.Format("Drop table {0}", dr["FileGroupName"]), null);
                                ExcuteCommand(string.Format("sp_remove_table_file '{0}' ", dr["FileGroupName"]), null);
                            }
                            catch (Exception ex) { }
                        }
                        // 紀錄成功
                        result += string.Format(" [{0} - OK] ", bakFileName);
                    }
                    catch (Exception ex)
                    {
                        // 紀錄失敗
                        result += string.Format(" [{0} - Fail - {1}] ", bakFileName, ex.Message);
                    }
                }

                // Status 200 is returned even when some months failed; failures appear only in the
                // text, e.g. 'Backup database before 3 months ago :  [trans_YYYY_01.bak - OK] '.
                root.SetAttribute("status", "200");
                root.InnerText = string.Format("Backup database before {0} months ago : {1}", keepMonth, string.IsNullOrEmpty(result) ? "Backup 0 file." : result);
                return theXmlDoc;
            }
            catch (Exception ex)
            {
                // An exception outside the per-month try, such as from the KeepMonth read or a
                // table copy, ends the run with 500 and discards the result text gathered so far.
                root.SetAttribute("status", "500");
                root.InnerText = ex.Message;
                return theXmlDoc;
            }
        }

        /// <summary>
        /// 復原指定檔案
        /// </summary>
        /// <param name="xmlDoc">FileName</param>
        /// <returns></returns>
        public XmlDocument RestoreTransaction(XmlDocument xmlDoc)
        {
            // Same Result shape as BackupTransaction: 200 with no text on success, 500 with the
            // exception message, 501 to 503 for failed checks.
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement root = theXmlDoc.CreateElement("Result");
            theXmlDoc.AppendChild(root);

            try
            {
                string fileName = Xml.GetFirstElementsValueByTagName(xmlDoc, "FileName");
                // Database name is the file name up to its first dot: trans_YYYY_01.bak gives
                // trans_YYYY_01, while a name starting with a dot gives an empty name and status
                // 502.
                string name = fileName.Split('.')[0];

                if (string.IsNullOrEmpty(name))
                {
                    root.SetAttribute("status", "502");
                    root.InnerText = "No name.";
                    return theXmlDoc;
                }

                // As in RemoveDatabase, the live PTS and PTS_SelectedCase databases are never
                // replaced, in any letter case.
                if (string.Equals(name, "PTS", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "PTS_SelectedCase", StringComparison.OrdinalIgnoreCase))
                {
                    root.SetAttribute("status", "503");
                    root.InnerText = "Invalid name.";
                    return theXmlDoc;
                }

                // 刪除原有
                ExcuteCommand("sp_drop_temp_table @Name, 1 ", new Dictionary<string, string>() { { "Name", name } });

                // 符合參數
                Dictionary<string, string> par = new Dictionary<string, string>() { { "FILE", fileName } };
                // 查詢路徑
                DataTable dt = QueryCommand(@"SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) as Path 
                                    FROM master.sys.master_files 
                                    WHERE database_id = 1 AND FILE_ID = 1", null);
                // A 501 here comes after sp_drop_temp_table has already been called for the name.
                if (dt.Rows.Count == 0)
                {
                    root.SetAttribute("status", "501");
                    root.InnerText = "Can't find any path for store database file.";
                    return theXmlDoc;
                }
                // 取得路徑
                object sqlPath = dt.Rows[0]["Path"];
                // 取得檔名資料
                DataTable dtBackupFile = QueryCommand("RESTORE FILELISTONLY FROM DISK = @FILE", par);

                // 還原資料庫
                // 建立 sql 還原語法
                string restoreSqlString = string.Format("RESTORE DATABASE [{0}] FROM  DISK = @FILE WITH  FILE = 1,  ", name.Replace("]", "]]"));


                // Adds one MOVE clause per logical file in the backup. Each file goes to the data
                // folder as LogicalName + '_Hisory.' + 'ldf' when its PhysicalName contains
                // '.ldf', else 'mdf'. For example, logical file X_log becomes
                // <folder>X_log_Hisory.ldf. Single quotes in the logical name are doubled for the
                // SQL literal. Each clause ends with a comma ahead of the options appended next.
                foreach (DataRow dr in dtBackupFile.Rows)
                {
                    restoreSqlString += string.Format("MOVE N'{0}' TO N'{1}{0}_Hisory.{2}' ,", dr["LogicalName"].ToString().Replace("'", "''"), sqlPath,
                        dr["PhysicalName"].ToString().IndexOf(".ldf") > -1 ? "ldf" : "mdf");
                }
                // REPLACE lets the restore overwrite an existing database of that name; STATS = 10
                // reports progress in 10 percent steps.
                restoreSqlString = restoreSqlString + "NOUNLOAD,  REPLACE,  STATS = 10";

                // par supplies @FILE to both the FILELISTONLY read and this RESTORE, so both use
                // the same backup file.
                ExcuteCommand(restoreSqlString, par);

                root.SetAttribute("status", "200");


                return theXmlDoc;
            }
            catch (Exception ex)
            {
                root.SetAttribute("status", "500");
                root.InnerText = ex.Message;
                return theXmlDoc;
            }
        }

        /// <summary>
        /// 移除資料庫
        /// </summary>
        /// <param name="xmlDoc">FileName</param>
        /// <returns></returns>
        public XmlDocument RemoveDatabase(XmlDocument xmlDoc)
        {
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement root = theXmlDoc.CreateElement("Result");
            theXmlDoc.AppendChild(root);

            try
            {
                string fileName = Xml.GetFirstElementsValueByTagName(xmlDoc, "FileName");
                // Same name rule as RestoreTransaction: text before the first dot, with 502 for an
                // empty name and 503 for PTS or PTS_SelectedCase in any letter case.
                string name = fileName.Split('.')[0];

                if (string.IsNullOrEmpty(name))
                {
                    root.SetAttribute("status", "502");
                    root.InnerText = "No name.";
                    return theXmlDoc;
                }

                if (string.Equals(name, "PTS", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "PTS_SelectedCase", StringComparison.OrdinalIgnoreCase))
                {
                    root.SetAttribute("status", "503");
                    root.InnerText = "Invalid name.";
                    return theXmlDoc;
                }

                // Calls sp_drop_temp_table with 0 as the second argument, where RestoreTransaction
                // passes 1 before restoring.
                ExcuteCommand("sp_drop_temp_table @Name, 0 ", new Dictionary<string, string>() { { "Name", name } });
                root.SetAttribute("status", "200");


                return theXmlDoc;
            }
            catch (Exception ex)
            {
                root.SetAttribute("status", "500");
                root.InnerText = ex.Message;
                return theXmlDoc;
            }
        }

        /// <summary>
        /// 移除精選案件
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public XmlDocument RemoveSelectCaseTable(XmlDocument xmlDoc)
        {
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement root = theXmlDoc.CreateElement("Result");
            theXmlDoc.AppendChild(root);

            try
            {
                // Get Now DateTime
                string newUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "UTC");
                // Get Before Month
                string beforeMonth = Xml.GetFirstElementsValueByTagName(xmlDoc, "BeforeMonth");
                // BeforeMonth is applied below as a number of days, defaulting to 365 when empty.
                if (string.IsNullOrEmpty(beforeMonth))
                    beforeMonth = "365";
                
                // Check Range
                DateTime nowDateTime = ConvertIntDatetime(newUTC);
                // Only the single day this many days before UTC is targeted: with 365, tables for
                // the day 365 days back are removed and older days are left alone. Values
                // Convert.ToInt16 rejects, non-numeric or over 32767, throw and give 500.
                DateTime oldDateTime = nowDateTime.AddDays(Convert.ToInt16(beforeMonth) * -1);

                // Suffix _YYYY_MM_DD with zero-padded month and day, the same form
                // BackupTransaction builds for its day tables.
                string suffix = string.Format("_{0}_{1}_{2}", oldDateTime.Year, Utility.AddZeroToNumber(oldDateTime.Month.ToString(), 2), Utility.AddZeroToNumber(oldDateTime.Day.ToString(), 2));
                // Remove Table
                foreach (string tablename in SelectedCasetables)
                {
                    string newTablename = string.Format("{0}{1}", tablename, suffix);
                    // 查詢是否存在此資料表 PTS_SelectedCase
                    DataTable checkTable = QueryCommand("Select 1 from PTS_SelectedCase.sys.objects where name = @Name ", new Dictionary<string, string>() { { "Name", newTablename } });
                    // Tables missing from PTS_SelectedCase are skipped.
                    if (checkTable.Rows.Count == 0)
                        continue; // 不存在就跳過

                    // Delete
                    ExcuteCommand(string.Format("Drop table PTS_SelectedCase.dbo.{0}", newTablename), null);
                    // Drops the table first, then runs PTS_SelectedCase's sp_remove_table_file for
                    // the same name.
                    ExcuteCommand(string.Format("PTS_SelectedCase.dbo.sp_remove_table_file '{0}' ", newTablename), null);
                }
 
                // Returns 200 whether or not any table existed.
                root.SetAttribute("status", "200");


                return theXmlDoc;
            }
            catch (Exception ex)
            {
                root.SetAttribute("status", "500");
                root.InnerText = ex.Message;
                return theXmlDoc;
            }
            
        }

        /// <summary>
        /// 讀取備份檔
        /// </summary>
        /// <index name="xmlDoc">FileName</index>
        /// <returns></returns>
        public FileStream LoadBackupFileByName(XmlDocument xmlDoc)
        {
            // Opens a write stream in the SQL Server data folder under the requested file name;
            // returns null when the folder can't be found or anything throws.
            try
            {
                // Get SQL Location
                DataTable dt = QueryCommand(@"SELECT SUBSTRING(physical_name, 1, CHARINDEX(N'master.mdf', LOWER(physical_name)) - 1) as Path 
                                    FROM master.sys.master_files 
                                    WHERE database_id = 1 AND FILE_ID = 1", null);
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                // Path.GetFileName keeps only the last path segment, so a FileName with
                // directories still lands directly in the data folder.
                string fileName = Path.GetFileName(Xml.GetFirstElementsValueByTagName(xmlDoc, "FileName"));

                object sqlPath = dt.Rows[0]["Path"];
                // FileMode.Create overwrites an existing file of that name; the caller owns the
                // returned stream and must dispose it.
                FileStream fs = new FileStream(string.Format("{0}{1}", sqlPath, fileName), FileMode.Create, FileAccess.Write);
                return fs;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// 刷新備份保留資料
        /// </summary>
        /// <param name="xmlDoc">KeepMonth</param>
        /// <returns></returns>
        public XmlDocument UpdateKeepMonth(XmlDocument xmlDoc)
        {
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement root = theXmlDoc.CreateElement("Result");
            theXmlDoc.AppendChild(root);

            try
            {
                // The value is stored as given; nothing here checks it is a number, so a bad value
                // surfaces later when BackupTransaction converts it.
                string keepMonth = Xml.GetFirstElementsValueByTagName(xmlDoc, "KeepMonth");

                // 讀取 保留月份
                DataTable dt = QueryCommand("Select top 1 KeepMonth from TransactionBackup", null);
                // Inserts the first row when the table is empty, otherwise updates every row whose
                // KeepMonth is above -1.
                if (dt.Rows.Count == 0)
                {
                    string cmd = "Insert into TransactionBackup(KeepMonth) Values(@KeepMonth) ";
                    Dictionary<string, string> p = new Dictionary<string, string>();
                    p.Add("KeepMonth", keepMonth);
                    ExcuteCommand(cmd, p);
                }
                else
                {
                    string cmd = "Update TransactionBackup set KeepMonth = @KeepMonth where KeepMonth > -1";
                    Dictionary<string, string> p = new Dictionary<string, string>();
                    p.Add("KeepMonth", keepMonth);
                    ExcuteCommand(cmd, p);
                }


                // Echoes the stored value back as the reply text.
                root.InnerText = keepMonth;
                root.SetAttribute("status", "200");

                return theXmlDoc;
            }
            catch (Exception ex)
            {
                root.SetAttribute("status", "500");
                root.InnerText = ex.Message;
                return theXmlDoc;
            }
        }

        /// <summary>
        /// 讀取備份設定資料
        /// </summary>
        /// <returns></returns>
        public XmlDocument ReadKeepMonth()
        {
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement root = theXmlDoc.CreateElement("Result");
            theXmlDoc.AppendChild(root);

            try
            {

                // 讀取 保留月份
                DataTable dt = QueryCommand("Select top 1 KeepMonth from TransactionBackup", null);
                // When no setting exists, replies 3 and also writes 3, so BackupTransaction and
                // later reads see the same default.
                if (dt.Rows.Count == 0)
                {
                    root.InnerText = "3";

                    // 寫入 保留月份
                    string cmd = "Insert into TransactionBackup(KeepMonth) Values(@KeepMonth) ";
                    Dictionary<string, string> p = new Dictionary<string, string>();
                    p.Add("KeepMonth", "3");
                    ExcuteCommand(cmd, p);
                }
                else
                {
                    // A null KeepMonth column comes back as an empty string here, which
                    // BackupTransaction treats as 3.
                    root.InnerText = dt.Rows[0]["KeepMonth"].ToString();
                }
                root.SetAttribute("status", "200");
                return theXmlDoc;
            }
            catch (Exception ex)
            {
                root.SetAttribute("status", "500");
                root.InnerText = ex.Message;
                return theXmlDoc;
            }
        }

        #endregion IBackupManager 成員
    }
}
