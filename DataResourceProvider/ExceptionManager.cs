/*
 * Handles XML requests for exception cases: each public method reads fields from the request
 * document, builds SQL against day-specific tables, runs it through the inherited command and
 * query helpers, and returns a new document whose Result root carries a status attribute of 200 on
 * success or 500 with the exception message. Adding a case inserts its row and then copies the
 * transaction's parsed-log rows under the new case id. Cases can then be searched with paging,
 * read or updated by id, given comments, and have their copied log rebuilt into Transaction XML.
 * Most methods take the table's day suffix from the first eight characters of a case or
 * transaction id, read as four year digits, two month digits and two day digits. The only state
 * written between calls is the inherited TransactionStartTime, which two methods set before
 * calling FindDatabaseTableName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DataResource;


namespace DataResourceProvider
{
	/// <summary>
	/// Every public method returns a fresh document and never rethrows. Any exception inside the
	/// try block, including a failed Substring, Convert or SQL call, becomes status 500 with the
	/// message as the Result text.
	/// </summary>
	public class ExceptionManager : DataResourceWorker
	{

		/// <summary>
		/// Accepts only the ASCII characters '0' to '9' and returns the input unchanged, so it can
		/// wrap a Substring call inline. The id parts it checks are formatted straight into table
		/// names. A short id makes Substring throw before this runs.
		/// </summary>
		private static string CheckDigits(string value)
		{
			foreach (char ch in value)
			{
				if (ch < '0' || ch > '9')
					throw new FormatException("Invalid date part in id.");
			}
			return value;
		}


		/// <summary>
		/// Inserts the case row first and copies the log second. The digit check on the transaction
		/// id runs only after the case insert has been issued, so a malformed transaction id is
		/// reported as 500 at that later point.
		/// </summary>
		public XmlDocument AddExceptionCase(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				string transactionId = Xml.GetFirstElementsValueByTagName(xmlDoc, "TransactionId");
				string account = Xml.GetFirstElementsValueByTagName(xmlDoc, "Account");
				string description = Xml.GetFirstElementsValueByTagName(xmlDoc, "Description");
				string folderPath = Xml.GetFirstElementsValueByTagName(xmlDoc, "FolderPath");
				string saveUtcTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "SaveUTCTime");

				// A non-numeric SaveUTCTime throws here, before either insert, and the request
				// ends with status 500.
				TransactionStartTime = Convert.ToDouble(saveUtcTime);

				string guidStr = Guid.NewGuid().ToString();
				// The id is built from the save time and the last five characters of a fresh GUID
				// string. The 36-character string gives Substring(31), which is five hex digits.
				// Later methods read the first eight characters of a case id as year, month and
				// day.
				string caseId = base.CreateId(saveUtcTime, guidStr.Substring(guidStr.Length - 5));

				var excuteParams = new Dictionary<string, string>()
				{
				{"CaseId", caseId},
				{"TransactionId", transactionId},
				{"Account", account},
				{"Description", description},
				{"SaveTime", saveUtcTime},
				{"FolderPath", folderPath},
				{"Checked", "False"},
				};

				string executeStr = string.Format("Insert into {0}(CaseId, TransactionId, Account, Description, SaveTime, FolderPath, Checked) values(@CaseId, @TransactionId, @Account, @Description, @SaveTime, @FolderPath, @Checked)", FindDatabaseTableName("SelectedTransactionCase", "SelectCase"));
				base.ExcuteCommand(executeStr, excuteParams);

				// Characters 0–3, 4–5 and 6–7 of the transaction id name the source table
				// TransactionParsedLog_yyyy_MM_dd. A transaction id shorter than eight characters
				// makes Substring throw.
				string year = CheckDigits(transactionId.Substring(0, 4));
				string month = CheckDigits(transactionId.Substring(4, 2));
				string day = CheckDigits(transactionId.Substring(6, 2));

				// INSERT ... SELECT copies every parsed-log row of the transaction. The new case
				// id is written into the statement as a literal, so each copied row is stamped
				// with it while the other columns come from the source.
				string executeStrForParsedLog = string.Format(
					"Insert into {0}(CaseId, TransactionId, SerialNo, [Index], TransactionTime, StartTime, [Content]) select '{1}' , TransactionId, SerialNo, [Index], TransactionTime, StartTime, [Content] " +
					"from [PTS].[dbo].[TransactionParsedLog_{2}_{3}_{4}] WITH (NOLOCK) where TransactionId = @TransactionId",
						FindDatabaseTableName("SelectedTransactionLog", "SelectCase"), caseId, year, month, day);

				var excuteParamsForParsedLog = new Dictionary<string, string>()
				{
					{"TransactionId", transactionId},
				};
				base.ExcuteCommand(executeStrForParsedLog, excuteParamsForParsedLog);

				// Status 200 is set only after both commands have returned.
				resultElement.SetAttribute("status", "200");
				return newDoc;
			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}



		/// <summary>
		/// Requires a save-time range. Adds one SQL condition for each optional field that is
		/// non-empty, then returns one page of matching cases, newest first, with the total and
		/// page counts as attributes.
		/// </summary>
		public XmlDocument ReadCaseByCondition(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				XmlElement pageEle = Xml.GetFirstElementsByTagName(xmlDoc, "Page");
				int pageSize = 0;
				int pageIndex = 1;
				if (pageEle != null)
				{
					//分页总个数
					pageSize = (string.IsNullOrEmpty(pageEle.InnerText)) ? 0 : Convert.ToInt16(pageEle.InnerText);
					// Page size comes from the Page element's text and the page number from its
					// index attribute. Convert.ToInt16 throws on values outside the short range,
					// which gives status 500. Without a Page element the page size stays 0.
					pageIndex = (pageEle.Attributes["index"] != null) ? Convert.ToInt16(pageEle.Attributes["index"].Value) : 1;
				}

				//ExceptionCase
				string transactionId = Xml.GetFirstElementsValueByTagName(xmlDoc, "TransactionId");
				string account = Xml.GetFirstElementsValueByTagName(xmlDoc, "Account");
				string description = Xml.GetFirstElementsValueByTagName(xmlDoc, "Description");
				string folderPath = Xml.GetFirstElementsValueByTagName(xmlDoc, "FolderPath");
				string startSaveTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "StartSaveUTC");
				string endSaveTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "EndSaveUTC");
				string checkFlag = Xml.GetFirstElementsValueByTagName(xmlDoc, "Checked");
				string checkBy = Xml.GetFirstElementsValueByTagName(xmlDoc, "CheckBy");
				string startCheckedUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "StartCheckedUTC");
				string endCheckedUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "EndCheckedUTC");

				// Both bounds are required. Without them the method returns status 500 "No
				// duration." and never queries.
				if (string.IsNullOrEmpty(startSaveTime) || string.IsNullOrEmpty(endSaveTime))
				{
					resultElement.SetAttribute("status", "500");
					resultElement.InnerText = "No duration.";
					return newDoc;
				}


				// The [TABLE_DATABASE] and [TABLE_MARK] placeholders are kept as written. The text
				// goes to QueryCommandByPageSizeDuration together with the table name and the
				// save-time range.
				string whereStr = " from [TABLE_DATABASE]SelectedTransactionCase[TABLE_MARK] WITH (NOLOCK) where (SaveTime >= @StartSaveUTC and SaveTime<= @EndSaveUTC) ";

				if (!string.IsNullOrEmpty(transactionId))
					whereStr += " and TransactionId = @TransactionId ";
				if (!string.IsNullOrEmpty(account))
					whereStr += " and Account = @Account ";
				// Description and FolderPath use LIKE with the caller's raw value, so matching is
				// exact unless the caller supplies wildcards.
				if (!string.IsNullOrEmpty(description))
					whereStr += " and Description like @Description ";
				if (!string.IsNullOrEmpty(folderPath))
					whereStr += " and FolderPath like @FolderPath ";
				if (!string.IsNullOrEmpty(checkFlag))
					whereStr += " and Checked = @Checked ";
				if (!string.IsNullOrEmpty(checkBy))
					whereStr += " and CheckBy = @CheckBy ";
				if (!string.IsNullOrEmpty(startCheckedUTC))
					whereStr += " and CheckTime >=  @StartCheckedUTC ";
				if (!string.IsNullOrEmpty(endCheckedUTC))
					whereStr += " and CheckTime <=  @EndCheckedUTC ";

				// All ten parameters are passed even when their condition was not appended.
				// Checked becomes "True" only for "1"; any other value, including empty, becomes
				// "False".
				var excuteParams = new Dictionary<string, string>()
				{
					{"TransactionId", transactionId},
					{"Account", account},
					{"Description", description},
					{"StartSaveUTC", startSaveTime},
					{"EndSaveUTC", endSaveTime},
					{"FolderPath", folderPath},
					{"Checked", (checkFlag=="1")? "True" : "False" },
					{"CheckBy", checkBy},
					{"StartCheckedUTC", startCheckedUTC},
					{"EndCheckedUTC", endCheckedUTC},
				};

				// The count and row queries share the same where clause, so the total matches the
				// filtered rows.
				string countStr = string.Format("{0}{1}", "select Count(CaseId) as Total ", whereStr);
				string selectStr = string.Format("{0}{1}", "select * ", whereStr);
				string order = "SaveTime desc";
				// The casts wrap negative values: a page index of -1 becomes 65535.
				ushort pageindex = (ushort)pageIndex;
				ushort pagesize = (ushort)pageSize;

				// The save-time bounds are passed a second time as the duration alongside the SQL
				// parameters.
				var searchResult = QueryCommandByPageSizeDuration(countStr, selectStr, order, pageindex, pagesize,
						startSaveTime, endSaveTime, new string[] { "SelectedTransactionCase" }, excuteParams, "*");

				if (searchResult.Total != 0)
				{
					resultElement.SetAttribute("total", searchResult.Total.ToString());
					if (pageSize > 0)
					{
						// Pages is the ceiling of total divided by page size. For example, 45
						// cases at 20 per page give ceil(2.25) = 3.
						resultElement.SetAttribute("pages", Math.Ceiling(Convert.ToDouble(searchResult.Total) / Convert.ToDouble(pageSize)).ToString());
						resultElement.SetAttribute("index", pageIndex.ToString());
					}

					foreach (System.Data.DataRow row in searchResult.Records.Rows)
					{

						XmlElement caseEle = Xml.CreateXmlElementWithText(newDoc, "Case", "");
						caseEle.SetAttribute("id", row["CaseId"].ToString());
						resultElement.AppendChild(caseEle);

						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "TransactionId", row["TransactionId"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Account", row["Account"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "SaveUTCTime", row["SaveTime"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "FolderPath", row["FolderPath"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Description", row["Description"].ToString()));
						// The stored "True" maps back to "1" and anything else to "0", mirroring
						// the request encoding.
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Checked", (row["Checked"].ToString() == "True") ? "1" : "0"));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "CheckBy", row["CheckBy"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "CheckTime", row["CheckTime"].ToString()));
					}
				}
				else
				{
					// With no matches the result still reports total 0, and pages 0 with index 1
					// when paging was requested.
					resultElement.SetAttribute("total", "0");
					if (pageSize > 0)
					{
						resultElement.SetAttribute("pages", "0");
						resultElement.SetAttribute("index", "1");
					}
				}

				resultElement.SetAttribute("status", "200");
				return newDoc;
			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}


		/// <summary>
		/// Queries the day table named by the case id directly, without FindDatabaseTableName. Only
		/// the first returned row is emitted.
		/// </summary>
		public XmlDocument ReadCaseById(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				string caseId = Xml.GetFirstElementsValueByTagName(xmlDoc, "CaseId");
				string year = CheckDigits(caseId.Substring(0, 4));
				string month = CheckDigits(caseId.Substring(4, 2));
				string day = CheckDigits(caseId.Substring(6, 2));
				string selectStr = string.Format("select * from SelectedTransactionCase_{0}_{1}_{2} WITH (NOLOCK) where CaseId = @CaseId", year, month, day);

				var excuteParams = new Dictionary<string, string>()
				{
					{"@CaseId", caseId},
				};

				var searchResult = QueryCommand(selectStr, excuteParams);

				// When no row matches, the result is status 200 with no Case element.
				if (searchResult.Rows.Count > 0)
				{
					XmlElement caseEle = Xml.CreateXmlElementWithText(newDoc, "Case", "");
					caseEle.SetAttribute("id", searchResult.Rows[0]["CaseId"].ToString());
					resultElement.AppendChild(caseEle);

					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "TransactionId", searchResult.Rows[0]["TransactionId"].ToString()));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Account", searchResult.Rows[0]["Account"].ToString()));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "SaveUTCTime", searchResult.Rows[0]["SaveTime"].ToString()));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "FolderPath", searchResult.Rows[0]["FolderPath"].ToString()));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Description", searchResult.Rows[0]["Description"].ToString()));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Checked", (searchResult.Rows[0]["Checked"].ToString() == "True") ? "1" : "0"));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "CheckBy", searchResult.Rows[0]["CheckBy"].ToString()));
					caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "CheckTime", searchResult.Rows[0]["CheckTime"].ToString()));

				}
				resultElement.SetAttribute("status", "200");
				return newDoc;
			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}


		/// <summary>
		/// Updates one case in the day table named by its id. UpdateBy and UpdateTime are always
		/// set; the other columns are set only when the request gives a non-empty value.
		/// </summary>
		public XmlDocument UpdateCaseById(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				//ExceptionCase
				string caseId = Xml.GetFirstElementsValueByTagName(xmlDoc, "CaseId");
				string year = CheckDigits(caseId.Substring(0, 4));
				string month = CheckDigits(caseId.Substring(4, 2));
				string day = CheckDigits(caseId.Substring(6, 2));

				string transactionId = Xml.GetFirstElementsValueByTagName(xmlDoc, "TransactionId");
				string account = Xml.GetFirstElementsValueByTagName(xmlDoc, "Account");
				string description = Xml.GetFirstElementsValueByTagName(xmlDoc, "Description");
				string folderPath = Xml.GetFirstElementsValueByTagName(xmlDoc, "FolderPath");
				string checkFlag = Xml.GetFirstElementsValueByTagName(xmlDoc, "Checked");
				string checkBy = Xml.GetFirstElementsValueByTagName(xmlDoc, "CheckBy");
				string checkedUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "CheckedUTC");
				string updateBy = Xml.GetFirstElementsValueByTagName(xmlDoc, "UpdateBy");
				string updateUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "UpdateUTC");


				// Returns status 501 without touching the table. The case id is parsed first, so a
				// malformed id yields 500 rather than 501.
				if (string.IsNullOrEmpty(updateBy) || string.IsNullOrEmpty(updateUTC))
				{
					resultElement.SetAttribute("status", "501");
					resultElement.InnerText = "Need update time and update by who.";
					return newDoc;
				}

				// Because empty fields are skipped, this method cannot set a column to an empty
				// value.
				string setStr = string.Format("Update SelectedTransactionCase_{0}_{1}_{2} set UpdateBy = @UpdateBy, UpdateTime = @UpdateTime ", year, month, day);

				if (!string.IsNullOrEmpty(transactionId))
					setStr += " ,TransactionId = @TransactionId ";

				if (!string.IsNullOrEmpty(account))
					setStr += " ,Account = @Account ";

				if (!string.IsNullOrEmpty(description))
					setStr += " , Description = @Description ";

				if (!string.IsNullOrEmpty(folderPath))
					setStr += " , FolderPath = @FolderPath ";

				// Any non-empty Checked value other than "1" stores "False".
				if (!string.IsNullOrEmpty(checkFlag))
					setStr += " , Checked = @Checked ";

				if (!string.IsNullOrEmpty(checkBy))
					setStr += " , CheckBy = @CheckBy ";

				if (!string.IsNullOrEmpty(checkedUTC))
					setStr += " , CheckTime =  @CheckedUTC ";

				setStr += " Where CaseId = @CaseId";

				var excuteParams = new Dictionary<string, string>()
				{
					{"CaseId", caseId},
					{"TransactionId", transactionId},
					{"Account", account},
					{"Description", description},
					{"FolderPath", folderPath},
					{"Checked", (checkFlag=="1")? "True" : "False" },
					{"CheckBy", checkBy},
					{"CheckedUTC", checkedUTC},
					{"UpdateBy", updateBy},
					{"UpdateTime", updateUTC},
				};
				// Parameters for skipped columns are still passed, unused by the statement.
				base.ExcuteCommand(setStr, excuteParams);

				resultElement.SetAttribute("status", "200");
				return newDoc;
			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}





		/// <summary>
		/// Inserts one comment row for a case. The id's date parts are not digit-checked here; they
		/// are parsed through Convert.ToInt32 and DateTime instead.
		/// </summary>
		public XmlDocument AddExceptionCaseComment(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				string caseId = Xml.GetFirstElementsValueByTagName(xmlDoc, "CaseId");
				string year = caseId.Substring(0, 4);
				string month = caseId.Substring(4, 2);
				string day = caseId.Substring(6, 2);

				string account = Xml.GetFirstElementsValueByTagName(xmlDoc, "Account");
				string content = Xml.GetFirstElementsValueByTagName(xmlDoc, "Content");
				string saveUtcTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "SaveUTCTime");

				// TransactionStartTime is set to midnight of the case id's date through ToUtc, not
				// from SaveUTCTime, before FindDatabaseTableName is called. An impossible month or
				// day makes DateTime throw, which gives status 500.
				TransactionStartTime = Convert.ToDouble(ToUtc(new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day))));

				var excuteParams = new Dictionary<string, string>()
				{
					{"CaseId", caseId},
					{"Account", account},
					{"Content", content},
					{"SaveTime", saveUtcTime},
				};

				// FindDatabaseTableName is called here with null as its second argument.
				string executeStr = string.Format("Insert into {0}(CaseId, Account, Content, SaveTime) values(@CaseId, @Account, @Content, @SaveTime)", FindDatabaseTableName("SelectedTransactionCaseComment", null));
				base.ExcuteCommand(executeStr, excuteParams);

				resultElement.SetAttribute("status", "200");
				return newDoc;
			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}



		/// <summary>
		/// Returns a case's comments one page at a time, oldest first. The search is limited to the
		/// date encoded in the case id.
		/// </summary>
		public XmlDocument ReadCommentByCaseId(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				XmlElement pageEle = Xml.GetFirstElementsByTagName(xmlDoc, "Page");
				int pageSize = 0;
				int pageIndex = 1;
				if (pageEle != null)
				{
					//分页总个数
					pageSize = (string.IsNullOrEmpty(pageEle.InnerText)) ? 0 : Convert.ToInt16(pageEle.InnerText);
					pageIndex = (pageEle.Attributes["index"] != null) ? Convert.ToInt16(pageEle.Attributes["index"].Value) : 1;
				}


				string caseId = Xml.GetFirstElementsValueByTagName(xmlDoc, "CaseId");
				string year = caseId.Substring(0, 4);
				string month = caseId.Substring(4, 2);
				string day = caseId.Substring(6, 2);
				// The same value is passed as both the start and end of the duration, so the
				// search covers only the case id's date.
				ulong saveTime = ToUtc(new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day)));

				string whereStr = " from [TABLE_DATABASE]SelectedTransactionCaseComment[TABLE_MARK] WITH (NOLOCK) where CaseId = @CaseId ";

				string countStr = string.Format("{0}{1}", "select Count(CaseId) as Total ", whereStr);
				string selectStr = string.Format("{0}{1}", "select * ", whereStr);
				string order = "SaveTime";

				var excuteParams = new Dictionary<string, string>()
				{
					{"CaseId", caseId},
				};

				ushort pageindex = (ushort)pageIndex;
				ushort pagesize = (ushort)pageSize;
				var searchResult = QueryCommandByPageSizeDuration(countStr, selectStr, order, pageindex, pagesize,
					saveTime.ToString(), saveTime.ToString(), new string[] { "SelectedTransactionCaseComment" }, excuteParams, "*");
				
				if (searchResult.Total != 0)
				{
					resultElement.SetAttribute("total", searchResult.Total.ToString());
					if (pageSize > 0)
					{
						resultElement.SetAttribute("pages", Math.Ceiling(Convert.ToDouble(searchResult.Total) / Convert.ToDouble(pageSize)).ToString());
						resultElement.SetAttribute("index", pageIndex.ToString());
					}

					foreach (System.Data.DataRow row in searchResult.Records.Rows)
					{

						// Each comment becomes its own Case element carrying the case id, so one
						// case id can appear on several elements.
						XmlElement caseEle = Xml.CreateXmlElementWithText(newDoc, "Case", "");
						caseEle.SetAttribute("id", row["CaseId"].ToString());
						resultElement.AppendChild(caseEle);

						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Account", row["Account"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "SaveUTCTime", row["SaveTime"].ToString()));
						caseEle.AppendChild(Xml.CreateXmlElementWithText(newDoc, "Content", row["Content"].ToString()));
					}
				}
				else
				{
					resultElement.SetAttribute("total", "0");
					if (pageSize > 0)
					{
						resultElement.SetAttribute("pages", "0");
						resultElement.SetAttribute("index", "1");
					}
				}

				resultElement.SetAttribute("status", "200");
				return newDoc;

			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}



			/// <summary>
			/// Rebuilds the Transaction XML that AddExceptionCase copied into the day-specific log
			/// table, keyed by the case id.
			/// </summary>
			public XmlDocument ReadTransactionByCaseId(XmlDocument xmlDoc)
		{
			XmlDocument newDoc = new XmlDocument();
			XmlElement resultElement = newDoc.CreateElement("Result");
			newDoc.AppendChild(resultElement);

			try
			{
				string caseId = Xml.GetFirstElementsValueByTagName(xmlDoc, "CaseId");
				string year = CheckDigits(caseId.Substring(0, 4));
				string month = CheckDigits(caseId.Substring(4, 2));
				string day = CheckDigits(caseId.Substring(6, 2));
				string selectStr = string.Format("select * from SelectedTransactionLog_{0}_{1}_{2} WITH (NOLOCK) where CaseId = @CaseId order by [Index]", year, month, day);

				var excuteParams = new Dictionary<string, string>()
				{
					{"@CaseId", caseId},
				};

				var searchResult = QueryCommand(selectStr, excuteParams);

				if (searchResult.Rows.Count > 0)
				{
					// Lines sharing a SerialNo are joined in Index order, and the joined text is
					// parsed as one XML document.
					var contentBySerialNo = new Dictionary<string, string>();
					foreach (System.Data.DataRow row in searchResult.Rows)
					{
						// Rows arrive ordered by Index, so appending keeps each serial number's
						// fragments in sequence. For example, rows (S1, "<Tra"), (S1,
						// "nsaction/>") join into "<Transaction/>".
						if (contentBySerialNo.ContainsKey(row["SerialNo"].ToString()))
						{
							contentBySerialNo[row["SerialNo"].ToString()] += row["Content"].ToString();
						}
						else
						{
							contentBySerialNo.Add(row["SerialNo"].ToString(), row["Content"].ToString());
						}
					}

					foreach (var keyValue in contentBySerialNo)
					{
						// A group that fails to parse is skipped silently, so one damaged log does
						// not fail the whole request.
						try
						{
							XmlDocument tempDoc = new XmlDocument();
							tempDoc.LoadXml(keyValue.Value);
							// Only a document whose root element is Transaction is kept; other
							// roots are dropped.
							XmlNode queryResult = tempDoc.SelectSingleNode("/Transaction");
							if (queryResult != null)
							{
								// ImportNode copies the node into newDoc, since a node owned by
								// tempDoc cannot be appended there.
								XmlNode importEle = newDoc.ImportNode(queryResult, true);
								resultElement.AppendChild(importEle);
							}
						}
						catch (Exception){}
					}
				}


				// Status 200 is returned even when no Transaction element was imported.
				resultElement.SetAttribute("status", "200");
				return newDoc;
			}
			catch (Exception exception)
			{
				resultElement.SetAttribute("status", "500");
				resultElement.InnerText = exception.Message;
				return newDoc;
			}
		}
	}
}
