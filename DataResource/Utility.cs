using System;
using System.Text;
using System.Text.RegularExpressions;

namespace DataResource
{
    /// <summary>
    /// 共用工具
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 數字前方補零至指定長度
        /// </summary>
        /// <param name="number"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string AddZeroToNumber(string number, ushort length)
        {
            // Pads to at most ten zeros; longer lengths make Substring throw, and a number longer
            // than length keeps only its last digits.
            string padded = "0000000000" + number;
            return padded.Substring(padded.Length - length);
        }

        /// <summary>
        /// 跳脫資料庫查詢字串
        /// </summary>
        /// <param name="word"></param>
        /// <returns></returns>
        public static string ReplaceDatabaseString(string word)
        {
            // Regex.Escape targets regex syntax; the extra step adds a backslash before % as well.
            return Regex.Escape(word).Replace("%", "\\%");
        }

        /// <summary>
        /// 文字轉為 UTF-8 的 Base64 字串
        /// </summary>
        public static string ToBase64String(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// Base64 字串還原為文字
        /// </summary>
        public static string FromBase64String(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
