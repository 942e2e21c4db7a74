/*
 * Answers event queries for a time window given in the request XML. ReadEventByCondition filters
 * the Event table by the window plus optional NVR, device and event types. It returns the stored
 * Raw text of every match, wrapped in an Events element, as a string. ReadEventPartByCondition
 * requires NVR, device and one event type, divides the window into Part equal slices and marks
 * each slice that overlaps an event's second. It returns those marks as run lengths. Both run
 * their SQL through QueryCommandByDuration with the table name 'event' and column DateTime. Both
 * report failures as status 500 in the XML they return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Data.SqlClient;
using DataResource;

namespace DataResourceProvider
{
    public class QueryEvent: DataResourceWorker
    {
        /// <summary>
        /// 使用時間、裝置編號、NVR編號、事件類型 查詢事件
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public string ReadEventByCondition(XmlDocument xmlDoc)
        {
            // This document is only returned on errors; a successful call returns the separately
            // built string from listEntry.
            XmlDocument theXmlDoc = new XmlDocument();
            string str = string.Empty;
            XmlElement elements = theXmlDoc.CreateElement("Events");
            theXmlDoc.AppendChild(elements);
            try
            {
                string nvrId = Xml.GetFirstElementsValueByTagName(xmlDoc, "NVRId");
                string deviceId = Xml.GetFirstElementsValueByTagName(xmlDoc, "DeviceId");
                string startUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "StartTime");
                string endUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "EndTime");
                // Start and end are both required; without them the method returns the "No
                // duration." element built here.
                if (String.IsNullOrEmpty(startUTC) || String.IsNullOrEmpty(endUTC))
                {
                    elements.SetAttribute("status", "500");
                    elements.InnerText = "No duration.";
                    return theXmlDoc.OuterXml; 
                }

                // These attributes only reach the caller if a later step throws; the success reply
                // repeats the values in its own opening tag.
                elements.SetAttribute("startUTC", startUTC);
                elements.SetAttribute("endUTC", endUTC);


                string queryCommand = "Select NVRId, DeviceId, Event, Raw, DateTime from Event  where DateTime >= @StartUTC and DateTime <= @EndUTC ";
                Dictionary<string, string> par = new Dictionary<string, string> { { "StartUTC", startUTC }, { "EndUTC", endUTC } };

                // NVR and device filters are added only when their values are non-empty, each as a
                // named parameter.
                if (!string.IsNullOrEmpty(nvrId))
                {
                    queryCommand += " and NVRId = @NVRId ";
                    par.Add("NVRId", nvrId);
                }

                if (!string.IsNullOrEmpty(deviceId))
                {
                    queryCommand += " and DeviceId = @DeviceId ";
                    par.Add("DeviceId", deviceId);
                }

                List<string> types = new List<string>();
                // Each /Request/Type node becomes a parameter: types A and B give ' and Event in
                // (@Types0,@Types1)', with Substring(1) dropping the leading comma. The XPath is
                // absolute, so types are found only under a Request root.
                XmlNodeList typeList = xmlDoc.SelectNodes("/Request/Type");
                if (typeList != null)
                    if (typeList.Count > 0)
                    {
                        int typeIndex = 0;
                        string typeString = string.Empty;
                        foreach (XmlNode type in typeList)
                        {
                            typeString += string.Format(",@Types{0}", typeIndex);
                            par.Add("Types" + typeIndex, type.InnerText);

                            types.Add(type.InnerText);
                            typeIndex++;
                        }

                        queryCommand += string.Format(" and Event in ({0})", typeString.Substring(1));
                    }

                // Hands the query, the window, the table name 'event', the parameters and the
                // DateTime column to the inherited QueryCommandByDuration; the last two arguments
                // are null.
                DataTable dt = QueryCommandByDuration(queryCommand, startUTC, endUTC, new string[] { "event" }, par, "DateTime", null, null);

                List<string> listEntry = new List<string>();
                // The reply is built as text: startUTC and endUTC go into the tag as given and
                // each Raw value is appended as-is, so the result is well-formed XML only when
                // those values are. With no rows it is just the empty Events element with status
                // 200.
                listEntry.Add(string.Format("<Events startUTC=\"{0}\" endUTC=\"{1}\" status=\"200\">", startUTC, endUTC));
                foreach (DataRow dr in dt.Rows)
                {
                    listEntry.Add(dr["Raw"].ToString());
                }
                listEntry.Add("</Events>");
                str = string.Join("", listEntry.ToArray());
                elements.SetAttribute("status", "200");
            }
            catch (Exception ex)
            {
                elements.SetAttribute("status", "500");
                elements.InnerText = ex.Message;
                return theXmlDoc.OuterXml;
            }
            return str;
        }

        /// <summary>
        /// 使用時間、裝置編號、NVR編號、事件類型 查詢事件，以時間切片
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public XmlDocument ReadEventPartByCondition(XmlDocument xmlDoc)
        {
            XmlDocument theXmlDoc = new XmlDocument();
            XmlElement elements = theXmlDoc.CreateElement("Parts");
            theXmlDoc.AppendChild(elements);

            try
            {
                string nvrId = Xml.GetFirstElementsValueByTagName(xmlDoc, "NVRId");
                string deviceId = Xml.GetFirstElementsValueByTagName(xmlDoc, "DeviceId");
                string part = Xml.GetFirstElementsValueByTagName(xmlDoc, "Part");
                string startUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "StartTime");
                string endUTC = Xml.GetFirstElementsValueByTagName(xmlDoc, "EndTime");
                string eventType = Xml.GetFirstElementsValueByTagName(xmlDoc, "Event");
                // Checks run in this order and only the first missing value is reported: duration,
                // NVR, device, then event type. Part is not checked here; a non-numeric or
                // out-of-range Part throws in Convert.ToUInt16 below and gives 500.
                if (String.IsNullOrEmpty(startUTC) || String.IsNullOrEmpty(endUTC))
                {
                    elements.SetAttribute("status", "500");
                    elements.InnerText = "No duration.";
                    return theXmlDoc; 
                }
                if (String.IsNullOrEmpty(nvrId))
                {
                    elements.SetAttribute("status", "500");
                    elements.InnerText = "No NVR ID.";
                    return theXmlDoc; 
                }
                if (String.IsNullOrEmpty(deviceId))
                {
                    elements.SetAttribute("status", "500");
                    elements.InnerText = "No DEVICE ID.";
                    return theXmlDoc; 
                }
                if (String.IsNullOrEmpty(eventType))
                {
                    elements.SetAttribute("status", "500");
                    elements.InnerText = "No Event.";
                    return theXmlDoc;
                }

                elements.SetAttribute("startUTC", startUTC);
                elements.SetAttribute("endUTC", endUTC);

                // Get event list
                string queryCommand = "Select DateTime from [TABLE_DATABASE]event[TABLE_MARK] a  WITH (NOLOCK) where DateTime >= @StartUTC and DateTime <= @EndUTC and NVRId = @NVRId  and DeviceId = @DeviceId and Event = @Event ";
                Dictionary<string, string> par = new Dictionary<string, string> { { "StartUTC", startUTC }, { "EndUTC", endUTC }, { "NVRId", nvrId }, { "DeviceId", deviceId }, { "Event", eventType } };

                // Only the DateTime column is read, through the same table name and column as
                // ReadEventByCondition.
                DataTable dt = QueryCommandByDuration(queryCommand, startUTC, endUTC, new string[] { "event" }, par, "DateTime", null, null);

                // 取得全部事件，並將時間取整到秒
                List<ulong> listDateTime = new List<ulong>();
                foreach (DataRow dr in dt.Rows)
                {
                    ulong eventTime = Convert.ToUInt64(dr["DateTime"].ToString());
                    // Rounds down to a multiple of 1000, e.g. 1234567 becomes 1234000; with the +
                    // 999 in the overlap test, each event then covers t to t + 999.
                    listDateTime.Add(eventTime / 1000 * 1000);
                }

                // 轉時間為數字
                ulong utcStart = Convert.ToUInt64(startUTC);
                ulong utcEnd = Convert.ToUInt64(endUTC);
                // 進行時間切割
                ulong duration = utcEnd - utcStart;
                // Slice width is a double so the window need not divide evenly: start S, end S +
                // 10000 and Part 4 give slices of 2500.
                double eachPart = Convert.ToDouble(duration) / Convert.ToDouble(Convert.ToUInt16(part));

                List<bool> listPart = new List<bool>();
                List<ulong> listRemove = new List<ulong>();
                for (int i = 0; i < Convert.ToUInt16(part); i++)
                {
                    // Slice i spans checkStart to checkEnd; neighbouring slices share their
                    // boundary, so an event touching it can mark both.
                    double checkStart = utcStart + eachPart * i;
                    double checkEnd = utcStart + eachPart * (i + 1);

                    listRemove.Clear();
                    bool hasEvents = false;
                    if (listDateTime.Count > 0)
                        foreach (ulong t in listDateTime)
                        {
                            // A slice counts as hit when it overlaps an event's second, including
                            // an event wholly inside a wide slice.
                            if (checkStart <= t + 999 && checkEnd >= t)
                            {
                                // A hit does not remove the event, so one spanning a boundary also
                                // marks the next slice.
                                hasEvents = true;
                            }
                            else
                            {
                                // A non-overlapping event whose second ends before this slice ends
                                // lies wholly before it and can't hit any later slice, so it is
                                // queued for removal; events further ahead stay. E.g. width 2500
                                // and t = 3000: slice 0 misses and keeps it, slice 1 hits, slice 2
                                // queues it.
                                if (checkEnd > t + 999)
                                    listRemove.Add(t);
                            }


                        }
                    listPart.Add(hasEvents);
                    

                    // 如果是小於的，就不用再判斷
                    if (listRemove.Count > 0)
                        foreach (ulong ut in listRemove)
                        {
                            // Removal waits until after the scan because changing listDateTime
                            // inside its foreach would throw; List.Remove takes out one copy per
                            // call, so events in the same second are removed one at a time.
                            listDateTime.Remove(ut);
                        }

                }


                // Run-length encodes listPart: the first character is 1 or 0 for the first slice,
                // then a count per run of equal marks. E.g. [true, true, false, false, false,
                // true] gives '1-2-3-1'.
                bool last = false;
                bool firstCheck = false;
                string entryString = string.Empty;
                int numberOfYesNo = 0;
                
                

                foreach (bool hasEvent in listPart)
                {
                    if (firstCheck == false)
                    {
                        entryString += (hasEvent == true ? "1" : "0");

                        last = hasEvent;
                        numberOfYesNo++;
                        firstCheck = true;
                    }
                    else
                    {
                        if (hasEvent == last)
                        {
                            numberOfYesNo++;
                        }
                        else
                        {
                            entryString += "-" + numberOfYesNo;
                            numberOfYesNo = 1;
                            last = hasEvent;
                        }
                        
                    }
                }
                // Closes the last run; with Part 0 no slice exists and the text is just '-0'.
                entryString += "-" + numberOfYesNo;

                elements.InnerText = entryString;
                elements.SetAttribute("status", "200"); 
            }
            catch (Exception ex)
            {
                elements.SetAttribute("status", "500"); 
                elements.InnerText = ex.Message;
                return theXmlDoc; 
            }

            return theXmlDoc;

        }

    }
}
