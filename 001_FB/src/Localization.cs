using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The match's text table, read once from Resources/Localization.xml
/// (&lt;Localization&gt;&lt;Text key="..."&gt;value&lt;/Text&gt;...). A key with no text comes back as itself.
/// Destroy drops the table, so the next scene reads it again.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> table;

    public static string Localize(string key)
    {
        if (table == null)
        {
            Load();
        }
        string value;
        return key != null && table.TryGetValue(key, out value) ? value : key;
    }

    public static void Destroy()
    {
        table = null;
    }

    private static void Load()
    {
        table = new Dictionary<string, string>();
        TextAsset xml = Resources.Load<TextAsset>("Localization");
        if (xml == null || string.IsNullOrEmpty(xml.text))
        {
            return;
        }
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml.text);
        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
        {
            XmlAttribute key = node.Attributes != null ? node.Attributes["key"] : null;
            if (key != null)
            {
                table[key.Value] = node.InnerText;
            }
        }
    }
}
