/*
 * Issues MySQL's REPAIR TABLE ... USE_FRM for every table in the commandqueue and pts schemas,
 * found through information_schema.tables, joined into one semicolon-separated command sent in a
 * single ExcuteCommand call.
 */
using DataResource;
using System;
using System.Data;

namespace DataResourceProvider
{
    /// <summary>
    /// 資料修復工具
    /// </summary>
    public class RepairManager : DataResourceWorker
    {

        /// <summary>
        /// 修復所有的table
        /// </summary>
        /// <returns></returns>
        public string RepairTables()
        {
            try
            {
                DataTable dt = QueryCommand("SELECT TABLE_SCHEMA,TABLE_NAME FROM information_schema.tables WHERE TABLE_SCHEMA in ('commandqueue', 'pts');", null);
                string cmd = string.Empty;
                foreach (DataRow dr in dt.Rows)
                {
                    cmd += string.Format("repair table {0}.{1} use_frm;", dr["TABLE_SCHEMA"].ToString().Trim(), dr["TABLE_NAME"].ToString().Trim());
                }

                // Skips the call when no tables were found; 'Fixed' is returned either way unless
                // something throws, in which case the exception message is returned.
                if (!string.IsNullOrEmpty(cmd))
                    ExcuteCommand(cmd, null);

                return "Fixed";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
