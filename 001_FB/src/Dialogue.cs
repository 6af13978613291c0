/*
 * Turns dialogue XML from a Unity TextAsset into a Dialogue that holds a list of DNode entries,
 * then hands those nodes out one at a time. LoadDialogue builds the object through XmlSerializer,
 * and each later call to ProgressDialogue returns the next node from an internal cursor until the
 * list runs out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// One dialogue step as read from a Node element; every field except nodeIndex and nodeActiveObject
/// is kept as raw text.
/// </summary>
public class DNode
{
    [XmlElement("NodeIndex")]
    public int nodeIndex;
    [XmlElement("NodeTitle")]
    public string nodeTitle;
    [XmlElement("NodeTitleColor")]
    public string nodeTitleColor;
    [XmlElement("NodeText")]
    public string nodeText;
    [XmlElement("NodeTextColor")]
    public string nodeTextColor;
    [XmlElement("NodeImage")]
    public string nodeImage;
    [XmlElement("NodePosition")]
    public string nodePosition;
    [XmlElement("NodePopup")]
    public string nodePopup;
    [XmlElement("NodeElement")]
    public string nodeElement;
    [XmlElement("NodeStep")]
    public string nodeStep;
    [XmlElement("NodeProgress")]
    public string nodeProgress;
    [XmlElement("NodeLocation")]
    public string nodeLocation;
    /// <summary>
    /// Each repeated NodeActiveObject element becomes one entry of this array.
    /// </summary>
    [XmlElement("NodeActiveObject")]
    public string[] nodeActiveObject;

    /// <summary>
    /// Joins the fields in declaration order, putting a space and a newline after each one except
    /// the last.
    /// </summary>
    public override string ToString()
    {
        return nodeIndex + " \n" +
            nodeTitle + " \n" +
            nodeTitleColor + " \n" +
            nodeText + " \n" +
            nodeTextColor + " \n" +
            nodeImage + " \n" +
            nodePosition + " \n" +
            nodePopup + " \n" +
            nodeElement + " \n" +
            nodeStep + " \n" +
            nodeProgress + " \n" +
            nodeLocation + " \n" +
            nodeActiveObject;
    }
}

public class Dialogue
{
    [XmlAttribute("DialogueTitle")]
    private string dialogueTitle;
    [XmlArray("Nodes")]
    [XmlArrayItem("Node")]
    public List<DNode> nodes;

    [NonSerialized]
    public string fileName;
    [NonSerialized]
    private DNode currentNode;
    [NonSerialized]
    private int position;

    /// <summary>
    /// Progress dialogue node.
    /// </summary>
    /// <returns>Current node.</returns>
    public DNode ProgressDialogue()
    {
        if (nodes != null && position < nodes.Count)
        {
            currentNode = nodes[position];
            position++;
        }
        else
            return null;

        return currentNode;
    }

    /// <summary>
    /// Builds the Dialogue from the asset's whole text and leaves the cursor at zero.
    /// </summary>
    public static Dialogue LoadDialogue(TextAsset textAsset)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Dialogue));
        StringReader reader = new StringReader(textAsset.text);
        XmlReaderSettings settings = new XmlReaderSettings();
        // With no resolver, external entities and DTD references in the XML are not fetched.
        settings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(reader, settings);
        Dialogue dialogue = serializer.Deserialize(xmlReader) as Dialogue;
        reader.Close();

        return dialogue;
    }
}
