/*
 * Creates events from an XML document by building a new AddEventWorker with this worker's database
 * type and SQLite and MySQL connections, and handing the document to it.
 */
using System;
using DataResource;
using System.Xml;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace DataResourceProvider
{  
    public class AddEvent : DataResourceWorker
    {
        string _remark = string.Empty;

        AddEventWorker _addEventWorker = null;

        public string CreateEventByXml(System.Xml.XmlDocument xmlDoc)
        {
            try
            {
                _addEventWorker = new AddEventWorker() { DatabaseType = this.DatabaseType, SqlConnection = null, ConnectionSQLite = this.ConnectionSQLite, MySqlConnection = this.MySqlConnection };
                return _addEventWorker.CreateEventByXml(xmlDoc);
            }
            catch (Exception ex)
            {
                // Any failure comes back as the exception message, so callers receive a string in
                // both outcomes.
                return ex.Message;
            }
        }

        public void RemoveUnuseTransactionIndex()
        {
        }        
    }
}
