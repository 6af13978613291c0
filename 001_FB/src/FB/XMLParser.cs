/*
 * Parses XML text, or a TextAsset's text, into a new XmlDocument. Malformed XML throws from
 * LoadXml.
 */
using System.Xml;

namespace FB
{
    public static class XMLParser
    {
        public static XmlDocument loadXml(UnityEngine.TextAsset asset)
        {
            return loadXml(asset.text);
        }

        public static XmlDocument loadXml(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }
    }
}
