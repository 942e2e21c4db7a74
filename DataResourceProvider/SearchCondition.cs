/*
 * Stores, searches and reads back saved transaction-search conditions. Each condition is held in a
 * main table plus four child tables for exceptions, tags, keywords and exception amounts. Each
 * method takes an XML request and works through the DataResourceWorker helpers ExcuteCommand,
 * QueryCommand, QueryCommandByPageSizeDuration and FindDatabaseTableName. It answers with a new
 * document whose Result root carries a status attribute: 200 on success, or 500 with a message
 * when input is rejected or an exception is caught. Adding writes the main row first and links
 * child rows to it by the generated ConditionId; reading by id queries the same tables using
 * suffixes cut from that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DataResource;
using System.Data;

namespace DataResourceProvider
{
    public class SearchCondition :  DataResourceWorker
    {
        /// <summary>
        /// Saves one condition from a request document. Child lists are read from fixed paths under
        /// /Request, and a missing list adds no rows. Every child row carries the same ConditionId
        /// as the main row, which is how ReadSearchTransactionConditionById finds them again.
        /// </summary>
        public XmlDocument AddSearchTransactionCondition(XmlDocument xmlDoc)
        {
            // The reply document is built before the try so that the catch block can still return
            // it with status 500.
            XmlDocument result = new XmlDocument();
            XmlElement resultBody = result.CreateElement("Result");
            result.AppendChild(resultBody);

            try
            {

                // These values are kept as strings and passed as command parameters unchanged, so
                // StartUTC, EndUTC and the ids are stored as sent.
                string storeID = Xml.GetFirstElementsValueByTagName(xmlDoc, "StoreId");
                string registerID = Xml.GetFirstElementsValueByTagName(xmlDoc, "RegisterId");
                string cashierID = Xml.GetFirstElementsValueByTagName(xmlDoc, "CashierId");


                string startTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "StartUTC");
                string endTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "EndUTC");
                string account = Xml.GetFirstElementsValueByTagName(xmlDoc, "Account");
                string description = Xml.GetFirstElementsValueByTagName(xmlDoc, "Description");


                string saveTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "SaveUTCTime");
                // SaveUTCTime must parse as a double; a non-numeric value throws here, before any
                // insert, and the request ends with status 500.
                TransactionStartTime = Convert.ToDouble(saveTime);


                // A new GUID is made on each call; its last five characters, together with
                // saveTime, go to CreateId to form the ConditionId that the main row and all child
                // rows share.
                string key = Guid.NewGuid().ToString();

                Dictionary<string, string> parasTransaction = new Dictionary<string, string>
                {
                    { "@ConditionId", CreateId(saveTime, key.Substring(key.Length - 5)) },
                    { "@StoreId", storeID },
                    { "@RegisterId", registerID },
                    { "@CashierId", cashierID },
                    { "@StartTime", startTime },
                    { "@EndTime", endTime },
                    { "@Account", account },
                    { "@Description", description },
                    { "@SaveTime", saveTime }

                };

                // The main row is inserted before any child row. The table name comes from
                // FindDatabaseTableName, while all values travel as parameters.
                ExcuteCommand(string.Format("Insert into {0}(ConditionId, StoreId, RegisterId, CashierId, StartTime, EndTime, Account, SaveTime, Description) values(@ConditionId, @StoreId, @RegisterId, @CashierId, @StartTime, @EndTime, @Account, @SaveTime, @Description)", FindDatabaseTableName("SearchTransactionCondition")), parasTransaction);

                //Exception.
                XmlNodeList exceptionNodes = xmlDoc.SelectNodes("/Request/Exceptions/Exception");
                if (exceptionNodes != null)
                {
                    // One dictionary is reused for every exception row: ConditionId stays fixed
                    // and only @Exception is overwritten on each pass, so each insert sees the
                    // current node's text.
                    Dictionary<string, string> parasException = new Dictionary<string, string>
                    {
                        { "@ConditionId", parasTransaction["@ConditionId"] },
                        { "@Exception", string.Empty }
                    };

                    foreach (XmlNode exceptionNode in exceptionNodes)
                    {
                        if (exceptionNode.Attributes == null)
                        {
                            continue;
                        }
                        parasException["@Exception"] = exceptionNode.InnerText;
                        // One insert is made per Exception node, storing the node's inner text.
                        ExcuteCommand(string.Format("Insert Into {0}(ConditionId, Exception) values(@ConditionId, @Exception)", FindDatabaseTableName("SearchTransactionConditionForException")), parasException);
                    }
                }

                //tag.
                XmlNodeList tagNodes = xmlDoc.SelectNodes("/Request/Tags/Tag");
                if (tagNodes != null)
                {
                    Dictionary<string, string> parasTag = new Dictionary<string, string>
                    {
                        { "@ConditionId", parasTransaction["@ConditionId"] },
                        { "@TagName", string.Empty },
                        { "@Logic", string.Empty },
                        { "@Value", string.Empty },
                        { "@Do", string.Empty }
                    };

                    foreach (XmlNode tagNode in tagNodes)
                    {
                        if (tagNode.Attributes == null)
                        {
                            continue;
                        }
                        // Missing tagName, condition or do attributes are stored as empty strings,
                        // and the tag's value is its inner text.
                        parasTag["@TagName"] = tagNode.Attributes["tagName"] != null ? tagNode.Attributes["tagName"].Value : string.Empty;
                        parasTag["@Logic"] = tagNode.Attributes["condition"] != null ? tagNode.Attributes["condition"].Value : string.Empty;
                        parasTag["@Value"] = tagNode.InnerText;
                        parasTag["@Do"] = tagNode.Attributes["do"] != null ? tagNode.Attributes["do"].Value : string.Empty;
                        ExcuteCommand(string.Format("Insert Into {0}(ConditionId, TagName, Logic, Value, Do) values(@ConditionId, @TagName, @Logic, @Value, @Do)", FindDatabaseTableName("SearchTransactionConditionForTag")), parasTag);
                    }
                }

                //keyword.
                XmlNodeList keywordNodes = xmlDoc.SelectNodes("/Request/Keywords/Keyword");
                if (keywordNodes != null)
                {
                    // Sequence numbers start at 1, follow document order and count only keywords
                    // actually inserted, so three Keyword nodes are stored as 1, 2 and 3. The
                    // by-id read sorts on Sequence to return them in this order.
                    int seq = 1;
                    Dictionary<string, string> parasKeyword = new Dictionary<string, string>
                    {
                        { "@ConditionId", parasTransaction["@ConditionId"] },
                        { "@Logic", string.Empty },
                        { "@Value", string.Empty },
                        { "@Sequence", string.Empty }
                    };

                    foreach (XmlNode keywordNode in keywordNodes)
                    {
                        if (keywordNode.Attributes == null)
                        {
                            continue;
                        }

                        parasKeyword["@Logic"] = keywordNode.Attributes["condition"] != null ? keywordNode.Attributes["condition"].Value : string.Empty;
                        parasKeyword["@Value"] = keywordNode.InnerText;
                        parasKeyword["@Sequence"] = seq.ToString();
                        ExcuteCommand(string.Format("Insert Into {0}(ConditionId, Logic, Value, Sequence) values(@ConditionId, @Logic, @Value, @Sequence)", FindDatabaseTableName("SearchTransactionConditionForKeyword")), parasKeyword);
                        seq++;
                    }
                }

                //exceptionAmount.
                XmlNodeList exceptionAmountNodes = xmlDoc.SelectNodes("/Request/ExceptionAmounts/ExceptionAmount ");
                if (exceptionAmountNodes != null)
                {
                    Dictionary<string, string> parasExceptionAmount = new Dictionary<string, string>
                    {
                        { "@ConditionId", parasTransaction["@ConditionId"] },
                        { "@Logic", string.Empty },
                        { "@Value", string.Empty },
                        { "@Exception", string.Empty }
                    };

                    foreach (XmlNode exceptionAmountNode in exceptionAmountNodes)
                    {
                        if (exceptionAmountNode.Attributes == null)
                        {
                            continue;
                        }
                        // An exception amount keeps its comparison in the condition attribute, its
                        // value as inner text and its exception in the exception attribute;
                        // missing attributes become empty strings.
                        parasExceptionAmount["@Logic"] = exceptionAmountNode.Attributes["condition"] != null ? exceptionAmountNode.Attributes["condition"].Value : string.Empty;
                        parasExceptionAmount["@Value"] = exceptionAmountNode.InnerText;
                        parasExceptionAmount["@Exception"] = exceptionAmountNode.Attributes["exception"] != null ? exceptionAmountNode.Attributes["exception"].Value : string.Empty;
                        ExcuteCommand(string.Format("Insert Into {0}(ConditionId, Logic, Value, Exception) values(@ConditionId, @Logic, @Value, @Exception)", FindDatabaseTableName("SearchTransactionConditionForExceptionAmount")), parasExceptionAmount);
                    }
                }
                // Reached only after every insert has returned without throwing.
                resultBody.SetAttribute("status", "200");
                return result;
            }
            catch (Exception ex)
            {
                resultBody.SetAttribute("status", "500");
                resultBody.InnerText = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Lists saved conditions whose SaveTime falls in a required range, optionally narrowed by
        /// store, register, cashier, account, description, exception list and keyword, with an
        /// optional page. The same WHERE text feeds both the count query and the row query, so the
        /// total matches the filtered rows.
        /// </summary>
        public XmlDocument ReadSearchTransactionCondition(XmlDocument xmlDoc)
        {
            XmlDocument result = new XmlDocument();
            XmlElement resultBody = result.CreateElement("Result");
            result.AppendChild(resultBody);

            try
            {
                XmlElement page = Xml.GetFirstElementsByTagName(xmlDoc, "Page");

                // Without a Page element, pageSize stays 0 and pageIndex stays 1. Page's inner
                // text is the page size and its index attribute is the page number; values outside
                // the Int16 range throw and give status 500.
                int pageSize = 0;
                int pageIndex = 1;
                if (page != null)
                {
                    pageSize = string.IsNullOrEmpty(page.InnerText) ? 0 : Convert.ToInt16(page.InnerText);
                    pageIndex = string.IsNullOrEmpty(page.GetAttribute("index")) ? 1 : Convert.ToInt16(page.GetAttribute("index"));
                }


                string storeID = Xml.GetFirstElementsValueByTagName(xmlDoc, "StoreId");
                string registerID = Xml.GetFirstElementsValueByTagName(xmlDoc, "RegisterId");
                string cashierID = Xml.GetFirstElementsValueByTagName(xmlDoc, "CashierId");
                string saveStartTimeUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "StartSaveUTC");
                string saveEndTimeUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "EndSaveUTC");
                string account = Xml.GetFirstElementsValueByTagName(xmlDoc, "Account");
                string description = Xml.GetFirstElementsValueByTagName(xmlDoc, "Description");
                string keyword = Xml.GetFirstElementsValueByTagName(xmlDoc, "Keyword");

                // Both ends of the save-time range are required; without either one, nothing is
                // queried.
                if (string.IsNullOrEmpty(saveStartTimeUTC) || string.IsNullOrEmpty(saveEndTimeUTC))
                {
                    resultBody.SetAttribute("status", "500");
                    resultBody.InnerText = "No duration.";
                    return result;
                }

                Dictionary<string, string> parasCount = new Dictionary<string, string>
                {
                    { "@StartSaveUTC", saveStartTimeUTC },
                    { "@EndSaveUTC", saveEndTimeUTC }
                };


                // [TABLE_DATABASE] and [TABLE_MARK] stay as literal markers in this text, while
                // the base table name and the save-time range are handed to
                // QueryCommandByPageSizeDuration alongside it. Alias a lets the Exists subqueries
                // below match child rows to each main row. Both ends of the range are inclusive.
                string sqlCountBody = " from [TABLE_DATABASE]SearchTransactionCondition[TABLE_MARK] a WITH (NOLOCK) where (SaveTime >= @StartSaveUTC and SaveTime<=@EndSaveUTC ) ";

                // Each optional filter is added only when its value is non-empty, and its
                // parameter is added at the same time, so the SQL text and the dictionary stay in
                // step.
                if (!string.IsNullOrEmpty(storeID))
                {
                    sqlCountBody += " and StoreId = @StoreId";
                    parasCount.Add("@StoreId", storeID);
                }

                if (!string.IsNullOrEmpty(registerID))
                {
                    sqlCountBody += " and RegisterId = @RegisterId";
                    parasCount.Add("@RegisterId", registerID);
                }

                if (!string.IsNullOrEmpty(cashierID))
                {
                    sqlCountBody += " and CashierId = @CashierId";
                    parasCount.Add("@CashierId", cashierID);
                }

                if (!string.IsNullOrEmpty(account))
                {
                    sqlCountBody += " and Account = @Account";
                    parasCount.Add("@Account", account);
                }

                XmlNodeList exceptionNodes = xmlDoc.SelectNodes("/Request/Exceptions/Exception");
                // Builds one IN list from all Exception nodes, so a condition matches if it stored
                // any one of them. For two nodes, inSql becomes ,@Exceptions0,@Exceptions1 and
                // Substring(1) drops the leading comma. The Count check matters because
                // Substring(1) on an empty string would throw.
                if (exceptionNodes != null && exceptionNodes.Count > 0)
                {
                    int i = 0;
                    string inSql = string.Empty;
                    foreach (XmlNode exceptionNode in exceptionNodes)
                    {
                        inSql += string.Format(",@Exceptions{0}", i);
                        parasCount.Add("Exceptions" + i, exceptionNode.InnerText);
                        i++;
                    }
                    sqlCountBody += string.Format(" and Exists(select 1 from [TABLE_DATABASE]SearchTransactionConditionForException[TABLE_MARK] WITH (NOLOCK) where ConditionId = a.ConditionId and Exception in ({0}))", inSql.Substring(1));
                }

                if (!string.IsNullOrEmpty(description))
                {
                    // Description must match exactly, unlike the keyword filter below.
                    sqlCountBody += " and Description = @Description";
                    parasCount.Add("@Description", description);
                }

                if (!string.IsNullOrEmpty(keyword))
                {
                    sqlCountBody += " and Exists(select 1 from [TABLE_DATABASE]SearchTransactionConditionForKeyword[TABLE_MARK] WITH (NOLOCK) where ConditionId = a.ConditionId and Value like @Keyword) ";
                    // The keyword is wrapped for a contains match against any keyword value stored
                    // for the condition: milk becomes %milk%.
                    parasCount.Add("@Keyword", string.Format("%{0}%", keyword));
                }

                // The count and row queries share sqlCountBody and differ only in their select
                // list.
                string strCountSql = string.Format("{0}{1}", "select Count(ConditionId) as Total ", sqlCountBody);
                string strSql = string.Format("{0}{1}", "select ConditionId, StoreId, RegisterId, CashierId, StartTime, EndTime, Account, SaveTime, Description", sqlCountBody);

                // Rows come back with the newest SaveTime first, and pageIndex and pageSize are
                // cast to ushort for the helper.
                SearchResultWithTotal queryResult = QueryCommandByPageSizeDuration(strCountSql, strSql, "SaveTime desc", (ushort)pageIndex, (ushort)pageSize, saveStartTimeUTC, saveEndTimeUTC, new string[1] { "SearchTransactionCondition" }, parasCount);

                // With pageSize 10 and a total of 23, pages is Math.Ceiling(2.3) = 3 and index
                // echoes the requested page. The pages and index attributes appear only when a
                // page size was given.
                if (queryResult.Total != 0u)
                {
                    resultBody.SetAttribute("total", queryResult.Total.ToString());
                    if (pageSize > 0)
                    {
                        resultBody.SetAttribute("pages", Math.Ceiling(Convert.ToDouble(queryResult.Total) / Convert.ToDouble(pageSize)).ToString());
                        resultBody.SetAttribute("index", pageIndex.ToString());
                    }

                    // Each record becomes one Condition element with its id as an attribute.
                    // SaveTime, StartTime and EndTime are renamed SaveUTCTime, StartUTC and
                    // EndUTC, so the reply uses the request's tag names.
                    foreach (DataRow row in queryResult.Records.Rows)
                    {
                        XmlElement condition = Xml.CreateXmlElementWithText(result, "Condition", "");
                        condition.SetAttribute("id", row["ConditionId"].ToString());
                        resultBody.AppendChild(condition);
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "StoreId", row["StoreId"].ToString()));
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "RegisterId", row["RegisterId"].ToString()));
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "CashierId", row["CashierId"].ToString()));
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "Account", row["Account"].ToString()));
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "SaveUTCTime", row["SaveTime"].ToString()));
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "StartUTC", row["StartTime"].ToString()));
                        condition.AppendChild(Xml.CreateXmlElementWithText(result, "EndUTC", row["EndTime"].ToString()));
                    }
                }
                else
                {
                    // With no matches, the reply still reports total 0 and, when paging, pages 0
                    // and index 1 whatever index was asked for.
                    resultBody.SetAttribute("total", "0");
                    if (pageSize > 0)
                    {
                        resultBody.SetAttribute("pages", "0");
                        resultBody.SetAttribute("index", "1");
                    }
                }
                resultBody.SetAttribute("status", "200");
                return result;
            }
            catch (Exception ex)
            {
                resultBody.SetAttribute("status", "500");
                resultBody.InnerText = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Reads the id from the request's ConditionId element and delegates to the string
        /// overload, which builds the whole reply.
        /// </summary>
        public XmlDocument ReadSearchTransactionConditionById(XmlDocument xmlDoc)
        {
            string id = Xml.GetFirstElementsValueByTagName(xmlDoc, "ConditionId");
            return ReadSearchTransactionConditionById(id);

        }

        /// <summary>
        /// Loads one condition and all its child rows. The first eight characters of the id are
        /// split into year, month and day parts of 4, 2 and 2 characters and appended to each table
        /// name.
        /// </summary>
        public XmlDocument ReadSearchTransactionConditionById(string conditionId)
        {
            XmlDocument result = new XmlDocument();
            XmlElement resultBody = result.CreateElement("Result");
            result.AppendChild(resultBody);
            try
            {
                // A null id, or one shorter than eight characters, throws here and is answered
                // with status 500 by the catch.
                string year = conditionId.Substring(0, 4);
                string month = conditionId.Substring(4, 2);
                string day = conditionId.Substring(6, 2);

                // The eight characters are spliced directly into table names, so anything but
                // digits is rejected before any query. For example, id 12345678xyz gives the
                // suffix _1234_56_78.
                if (!(year + month + day).All(char.IsDigit))
                {
                    resultBody.SetAttribute("status", "500");
                    resultBody.InnerText = "Invalid condition id.";
                    return result;
                }

                string sqlCondition = string.Format("select * from SearchTransactionCondition_{0}_{1}_{2} WITH (NOLOCK) where ConditionId = @ConditionId", year, month, day);
                // The same single-parameter dictionary is passed to all five queries.
                Dictionary<string, string> paras = new Dictionary<string, string>() { { "@ConditionId", conditionId } };
                // An id with no matching main row still returns status 200, just with no Condition
                // element, and the child tables are not queried.
                DataTable tableCondition = QueryCommand(sqlCondition, paras);
                if (tableCondition.Rows.Count > 0)
                {
                    string sqlException = string.Format("select * from SearchTransactionConditionForException_{0}_{1}_{2} WITH (NOLOCK) where ConditionId = @ConditionId", year, month, day);
                    string sqlTag = string.Format("select * from SearchTransactionConditionForTag_{0}_{1}_{2} WITH (NOLOCK) where ConditionId = @ConditionId", year, month, day);
                    string sqlKeyword = string.Format("select * from SearchTransactionConditionForKeyword_{0}_{1}_{2} WITH (NOLOCK) where ConditionId = @ConditionId order by Sequence", year, month, day);
                    string sqlExceptionAmount = string.Format("select * from SearchTransactionConditionForExceptionAmount_{0}_{1}_{2} WITH (NOLOCK) where ConditionId = @ConditionId", year, month, day);


                    XmlElement conditionNode = Xml.CreateXmlElementWithText(result, "Condition", "");
                    conditionNode.SetAttribute("id", tableCondition.Rows[0]["ConditionId"].ToString());
                    resultBody.AppendChild(conditionNode);
                    // Only the first row is used; its fields mirror those written by the search
                    // listing.
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "StoreId", tableCondition.Rows[0]["StoreId"].ToString()));
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "RegisterId", tableCondition.Rows[0]["RegisterId"].ToString()));
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "CashierId", tableCondition.Rows[0]["CashierId"].ToString()));
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "Account", tableCondition.Rows[0]["Account"].ToString()));
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "SaveUTCTime", tableCondition.Rows[0]["SaveTime"].ToString()));
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "StartUTC", tableCondition.Rows[0]["StartTime"].ToString()));
                    conditionNode.AppendChild(Xml.CreateXmlElementWithText(result, "EndUTC", tableCondition.Rows[0]["EndTime"].ToString()));

                    // Each child group element (Exceptions, Tags, Keywords, ExceptionAmounts) is
                    // added only if its table has rows, so empty groups are left out rather than
                    // written empty.
                    DataTable tableException = QueryCommand(sqlException, paras);
                    if (tableException.Rows.Count > 0)
                    {
                        XmlElement exceptions = Xml.CreateXmlElementWithText(result, "Exceptions", "");
                        conditionNode.AppendChild(exceptions);
                        foreach (DataRow row in tableException.Rows)
                        {
                            XmlElement exception = Xml.CreateXmlElementWithText(result, "Exception", row["Exception"].ToString());
                            exceptions.AppendChild(exception);
                        }
                    }

                    DataTable tableTag = QueryCommand(sqlTag, paras);
                    if (tableTag.Rows.Count > 0)
                    {
                        XmlElement tags = Xml.CreateXmlElementWithText(result, "Tags", "");
                        conditionNode.AppendChild(tags);
                        foreach (DataRow row in tableTag.Rows)
                        {
                            // Tags come back in the shape AddSearchTransactionCondition reads
                            // them: the value as text, Logic as the condition attribute, plus
                            // tagName and do.
                            XmlElement tag = Xml.CreateXmlElementWithText(result, "Tag", row["Value"].ToString());
                            tag.SetAttribute("tagName", row["TagName"].ToString());
                            tag.SetAttribute("do", row["Do"].ToString());
                            tag.SetAttribute("condition", row["Logic"].ToString());
                            tags.AppendChild(tag);
                        }
                    }

                    DataTable tableKeyword = QueryCommand(sqlKeyword, paras);
                    if (tableKeyword.Rows.Count > 0)
                    {
                        XmlElement keywords = Xml.CreateXmlElementWithText(result, "Keywords", "");
                        conditionNode.AppendChild(keywords);
                        foreach (DataRow row in tableKeyword.Rows)
                        {
                            XmlElement keyword = Xml.CreateXmlElementWithText(result, "Keyword", row["Value"].ToString());
                            keyword.SetAttribute("condition", row["Logic"].ToString());
                            keywords.AppendChild(keyword);
                        }
                    }

                    DataTable tableExceptionAmount = QueryCommand(sqlExceptionAmount, paras);
                    if (tableExceptionAmount.Rows.Count > 0)
                    {
                        XmlElement exceptionAmounts = Xml.CreateXmlElementWithText(result, "ExceptionAmounts", "");
                        conditionNode.AppendChild(exceptionAmounts);
                        foreach (DataRow row in tableExceptionAmount.Rows)
                        {
                            // Exception amounts come back the same way: Value as text, with
                            // Exception and Logic as the exception and condition attributes.
                            XmlElement exceptionAmount = Xml.CreateXmlElementWithText(result, "ExceptionAmount", row["Value"].ToString());
                            exceptionAmount.SetAttribute("exception", row["Exception"].ToString());
                            exceptionAmount.SetAttribute("condition", row["Logic"].ToString());
                            exceptionAmounts.AppendChild(exceptionAmount);
                        }
                    }
                }


                resultBody.SetAttribute("status", "200");
                return result;
            }
            catch (Exception ex)
            {
                resultBody.SetAttribute("status", "500");
                resultBody.InnerText = ex.Message;
                return result;
            }
        }

    }
}
