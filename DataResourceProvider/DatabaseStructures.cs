/*
 * Lists the transaction-related tables as enum values and maps each to its table name. ToTableName
 * looks the value up in StringList and returns null for a value with no entry, such as a number
 * cast to the enum outside the seven members.
 */
using System.Collections.Generic;

namespace DataResourceProvider
{
    public enum DatabaseStructure : ushort
    {
        /// <summary>
        /// 交易 For Query
        /// </summary>
        ReportDailyExceptionByRegister,
        /// <summary>
        /// 交易 For Query
        /// </summary>
        Transaction,
        /// <summary>
        /// 交易例外
        /// </summary>
        TransactionException,
        /// <summary>
        /// 交易內容 For Query
        /// </summary>
        TransactionItem,
        /// <summary>
        /// 交易紀錄
        /// </summary>
        TransactionLog,
        /// <summary>
        /// 交易解析記錄
        /// </summary>
        TransactionParsedLog,
        /// <summary>
        /// 交易標記 For Query
        /// </summary>
        TransactionTag,
    }

    public class DatabaseStructures
    {
        /// <summary>
        /// Each key maps to its own member name, so for the seven members ToTableName gives the
        /// same text as ToString(); a new member needs an entry here or ToTableName returns null
        /// for it.
        /// </summary>
        public static readonly Dictionary<DatabaseStructure, string> StringList = new Dictionary<DatabaseStructure, string>() {
            { DatabaseStructure.ReportDailyExceptionByRegister , "ReportDailyExceptionByRegister"},
            { DatabaseStructure.Transaction  , "Transaction"},
            { DatabaseStructure.TransactionException   , "TransactionException"},
            { DatabaseStructure.TransactionItem  , "TransactionItem"},
            { DatabaseStructure.TransactionLog  , "TransactionLog"},
            { DatabaseStructure.TransactionParsedLog  , "TransactionParsedLog"},
            { DatabaseStructure.TransactionTag  , "TransactionTag"},};

        public static string ToTableName(DatabaseStructure table)
        {
            if (!StringList.ContainsKey(table))
                return null;

            return StringList[table];
        }
    }
}
