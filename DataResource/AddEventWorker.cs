/*
 * Records an incoming XML event message as one row of the Event table. CreateEventByXml reads the
 * first value of each expected tag, stores the message's LocalTime as TransactionStartTime, and
 * runs a parameterized insert through the inherited ExcuteCommand. The caller gets a status string
 * back instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DataResource
{
  public class AddEventWorker : DataResourceWorker
  {
    private string _remark = string.Empty;

    public virtual string CreateEventByXml(XmlDocument xmlDoc)
    {
      try
      {
        string nvrId = Xml.GetFirstElementsValueByTagName(xmlDoc, "NvrID");
        string nvrBrand = Xml.GetFirstElementsValueByTagName(xmlDoc, "NvrBrand");
        string deviceId = Xml.GetFirstElementsValueByTagName(xmlDoc, "DeviceID");
        string deviceBrand = Xml.GetFirstElementsValueByTagName(xmlDoc, "DeviceBrand");
        string deviceModel = Xml.GetFirstElementsValueByTagName(xmlDoc, "DeviceModel");
        // The Sender tag fills the EventType column and the Type tag fills the Event column.
        string eventType = Xml.GetFirstElementsValueByTagName(xmlDoc, "Sender");
        string dateTime = Xml.GetFirstElementsValueByTagName(xmlDoc, "LocalTime");
        string ev =  Xml.GetFirstElementsValueByTagName(xmlDoc, "Type");
        // Every event inserted here gets level 1.
        int level = 1;
        string operatorName = Xml.GetFirstElementsValueByTagName(xmlDoc, "Operator");
        TransactionStartTime = System.Convert.ToDouble(dateTime);
        string tableName = "Event";
        // Each key matches an @-parameter in the insert, and Raw keeps the whole message.
        Dictionary<string, string> properties = new Dictionary<string, string>()
        {
          {"NVRId", nvrId},
          {"NVRBrand", nvrBrand},
          {"DeviceId", deviceId},
          {"DeviceBrand", deviceBrand},
          {"DeviceModel", deviceModel},
          {"EventType", eventType},
          {"DateTime", dateTime},
          {"Event", ev},
          {"EventLevel", level.ToString()},
          {"Operator", operatorName},
          {"Raw", xmlDoc.OuterXml}
        };

        ExcuteCommand(string.Format("Insert into Event(NVRId, NVRBrand, DeviceId, DeviceBrand, DeviceModel, EventType, DateTime, Event, EventLevel, Operator, Raw) Values(@NVRId, @NVRBrand, @DeviceId, @DeviceBrand, @DeviceModel, @EventType, @DateTime, @Event, @EventLevel, @Operator, @Raw)", tableName), properties);
        return "200 OK";
      }
      catch (Exception ex)
      {
        // Any failure comes back as its message text, never as "200 OK".
        return ex.Message;
      }
    }
  }
}
