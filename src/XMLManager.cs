/*
 * Reads and writes text settings in an XML file, by default at ../gameConfig.xml relative to the
 * working directory. Each static property maps to a node under the root element. A getter loads
 * the file and returns the node's inner text, or "" if the file or node is missing. A setter loads
 * the file, creates the node path if needed, sets the text and saves. The file is reopened on
 * every access, and a missing file is never created, so writes then return false.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Collections.Generic;



public class XMLManager {

    /// <summary>
    /// Public and mutable; changing it redirects every property below.
    /// </summary>
    public static string GAME_XML_PATH = "../gameConfig.xml";

    /// <summary>
    /// The node name "dynamic" differs from the property name.
    /// </summary>
    public static string IfDynamic {
        get { return Read_XML_Node("dynamic"); }
        set { Write_XML_Node("dynamic", value); }
    }

    public static string IfDebugInfo {
        set { Write_XML_Node("IfDebugInfo", value); }
        get { return Read_XML_Node("IfDebugInfo"); }
    }
    public static string UserName {
        set { Write_XML_Node("UserName", value); }
        get { return Read_XML_Node("UserName"); }
    }
    public static string Server_IP {
        set { Write_XML_Node("Server_IP", value); }
        get { return Read_XML_Node("Server_IP"); }
    }

    public static string UDPPort {
        set { Write_XML_Node("UDPPort", value); }
        get { return Read_XML_Node("UDPPort"); }
    }

    /// <summary>
    /// A separate node from UDPPort; the two do not share a value.
    /// </summary>
    public static string UDP_Port
    {
        set { Write_XML_Node("UDP_Port", value); }
        get { return Read_XML_Node("UDP_Port"); }
    }
    public static string Level {
        set { Write_XML_Node("Level", value); }
        get { return Read_XML_Node("Level"); }
    }
    public static string GameTime {
        set { Write_XML_Node("GameTime", value); }
        get { return Read_XML_Node("GameTime"); }
    }
    public static string ClearRankingListDuration
    {
        set { Write_XML_Node("ClearRankingListDuration", value); }
        get { return Read_XML_Node("ClearRankingListDuration"); }
    }
    public static string CursorVisible
    {
        set { Write_XML_Node("CursorVisible", value); }
        get { return Read_XML_Node("CursorVisible"); }
    }

    public static string English
    {
        set { Write_XML_Node("English", value); }
        get { return Read_XML_Node("English"); }
    }


    public static XmlDocument LoadXML(string xmlURL) {
        FileInfo fi = new FileInfo(xmlURL);
        if (fi.Exists) {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources referenced by the document are not fetched
            // while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(xmlURL);
            return xmlDoc;
        } else {
            return null;
        }
    }

    //读取节点
    public static string Read_XML_Node(string nodePath, string xmlURL = null) {
        string nodeText = "";
        string xmlPath = (!string.IsNullOrEmpty(xmlURL)) ? xmlURL : GAME_XML_PATH;
        XmlDocument xmlDoc = LoadXML(xmlPath);
        if (xmlDoc != null) {
            XmlNode root = xmlDoc.DocumentElement;
            // nodePath is an XPath relative to the root, so "Level" selects the first child
            // element named Level.
            XmlNode node = root.SelectSingleNode(nodePath);
            if (node != null) {
                nodeText = node.InnerText;
            }
        }
        return nodeText;
    }
    public static bool Write_XML_Node(string nodePath, string value = "", string xmlURL = null) {
        string xmlPath = (!string.IsNullOrEmpty(xmlURL)) ? xmlURL : GAME_XML_PATH;
        XmlDocument xmlDoc = LoadXML(xmlPath);
        if (xmlDoc != null) {
            XmlNode root = xmlDoc.DocumentElement;
            XmlNode node = root.SelectSingleNode(nodePath);
            try {
                if (node == null) {
                    // A missing node is created along its path instead of failing.
                    node = CreatPathNode(xmlDoc, root, nodePath);
                }
                node.InnerText = value;
            }
            catch (Exception) {
                // Any failure while creating or setting the node returns false before saving;
                // exceptions from Save itself are not caught here.
                return false;
            }
            xmlDoc.Save(xmlPath);
            return true;
        }
        return false;

    }
    public static XmlNode CreatPathNode(XmlDocument xml, XmlNode parent, string xpath) {
        // Leading and trailing slashes are dropped before splitting, so "/a/b/" and "a/b" give the
        // same list.
        List<string> xnameList = new List<string>(xpath.Trim(new char[] { '/' }).Split('/'));
        string curNode = xnameList[0];
        // Base case: an empty path splits into one empty name, so the last node reached is
        // returned.
        if (string.IsNullOrEmpty(curNode)) {
            return parent;
        }
        XmlNode pNode = parent.SelectSingleNode(curNode);
        if (pNode == null) {
            pNode = parent.AppendChild(xml.CreateElement(curNode));
        }
        xnameList.RemoveAt(0);
        string childNodes = string.Join("/", xnameList.ToArray());

        // Recursing on the rest of the path: "a/b" finds or appends "a" under parent, then finds
        // or appends "b" under "a", and "b" is returned.
        return CreatPathNode(xml, pNode, childNodes);
    }
}
