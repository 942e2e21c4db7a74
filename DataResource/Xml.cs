using System.Xml;

namespace DataResource
{
    /// <summary>
    /// Reads and builds the elements of the XML requests and replies.
    /// </summary>
    public static class Xml
    {
        /// <summary>
        /// The text of the first element of that tag, or null when the document has none.
        /// </summary>
        public static string GetFirstElementsValueByTagName(XmlDocument xmlDoc, string tagName)
        {
            XmlElement element = GetFirstElementsByTagName(xmlDoc, tagName);
            return element == null ? null : element.InnerText;
        }

        public static XmlElement GetFirstElementsByTagName(XmlDocument xmlDoc, string tagName)
        {
            XmlNodeList nodes = xmlDoc.GetElementsByTagName(tagName);
            return nodes.Count == 0 ? null : nodes[0] as XmlElement;
        }

        public static XmlElement CreateXmlElementWithText(XmlDocument xmlDoc, string name, string text)
        {
            XmlElement element = xmlDoc.CreateElement(name);
            element.InnerText = text;
            return element;
        }
    }
}
