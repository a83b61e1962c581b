/*
 * Reads and writes single text values in small XML settings files, keyed by element name. The
 * constructors make sure a Config.xml with a Settings root exists, either in the application's
 * base directory or in a given directory. Every Get and Save call loads the whole file afresh and
 * finds the first element whose name matches the key with an XPath descendant search. The Save
 * methods then write the whole document back. No document is kept between calls, so each call sees
 * what earlier saves wrote to disk.
 */
using System;
using System.IO;
using System.Xml;

namespace IM1100U
{
    public class XmlINI
    {
        public XmlINI()
        {
            // Builds the path by plain concatenation with a backslash, the same way the
            // parameterless Get and Save overloads do, so all three use one file.
            if (!System.IO.File.Exists(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Config.xml"))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // Clearing the resolver stops the document from fetching external resources such
                // as DTDs while it works.
                xmlDoc.XmlResolver = null;
                // A root element is required because SaveKey appends new keys under
                // DocumentElement.
                xmlDoc.InnerXml = "<Settings></Settings>";
                xmlDoc.Save(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Config.xml");
            }
        }
        public XmlINI(string inPath)
        {
            // inPath is a directory and the file name is appended to it, the same as in
            // SaveKey(selfXmlPath, key, newvalue).
            string sPath = inPath + "\\Config.xml";
            if (!System.IO.File.Exists(sPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.InnerXml = "<Settings></Settings>";
                xmlDoc.Save(sPath);
            }
        }

        /// <summary>
        /// 获取配置节点的值
        /// </summary>
        /// <param name="key">要取键值</param>
        /// <param name="defaultValue">运行错误返回的默认值</param>
        /// <returns>按键对应的值，运行错误则是默认值</returns>
        /// 
        public string GetKey(string selfXmlPath, string key, string defaultValue)
        {

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            // Here selfXmlPath is a full file path, unlike SaveKey's directory argument. Loading
            // and XPath errors are not caught, so they reach the caller; only a missing node or
            // empty text yields defaultValue.
            xmldoc.Load(selfXmlPath);
            // The "//" prefix matches at any depth and takes the first match in document order, so
            // key "Port" finds <Settings><Port>9600</Port></Settings> and returns "9600".
            XmlNode xmlnode = xmldoc.SelectSingleNode("//" + key);
            if (xmlnode != null)
            {
                string str = xmlnode.InnerText;
                // An element that exists but has no text is treated like a missing one.
                if (str == null || str.Length <= 0)
                    return defaultValue;
                return str;
            }
            return defaultValue;
        }

        public string GetKey(string key, string defaultValue)
        {

            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Config.xml");
            XmlNode xmlnode = xmldoc.SelectSingleNode("//" + key);
            if (xmlnode != null)
            {
                string str = xmlnode.InnerText;
                if (str == null || str.Length <= 0)
                    return defaultValue;
                return str;
            }
            return defaultValue;
        }
        /// <summary>
        /// 写入配置节点的值
        /// </summary>
        /// <param name="key">键值</param>
        /// <param name="newvalue">变更后的值</param>
        /// <returns>操作是否成功</returns>
        public bool SaveKey(string key, string newvalue)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Config.xml");
                // This is the same lookup as GetKey, so a key nested deeper than the root's
                // children is updated in place where it is found.
                XmlNode xmlnode = xmldoc.SelectSingleNode("//" + key);
                if (xmlnode != null)
                {
                    xmlnode.InnerText = newvalue;
                    xmldoc.Save(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Config.xml");
                }
                else
                {
                    // A missing key becomes a new direct child of the root. For example,
                    // SaveKey("Port", "9600") on <Settings></Settings> gives
                    // <Settings><Port>9600</Port></Settings>.
                    XmlElement xmlelem = xmldoc.CreateElement(key);
                    xmlelem.InnerText = newvalue;
                    xmldoc.DocumentElement.AppendChild(xmlelem);
                    xmldoc.Save(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\Config.xml");
                }
                return true;
            }
            catch
            {
                // Any failure, such as a missing file or a key that is not a valid element name,
                // returns false instead of throwing.
                return false;
            }
        }

        public bool SaveKey( string selfXmlPath,string key, string newvalue)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                // selfXmlPath is a directory here; Config.xml is appended to it.
                xmldoc.Load(selfXmlPath + "\\Config.xml");
                XmlNode xmlnode = xmldoc.SelectSingleNode("//" + key);
                if (xmlnode != null)
                {
                    xmlnode.InnerText = newvalue;
                    xmldoc.Save(selfXmlPath + "\\Config.xml");
                }
                else
                {
                    XmlElement xmlelem = xmldoc.CreateElement(key);
                    xmlelem.InnerText = newvalue;
                    xmldoc.DocumentElement.AppendChild(xmlelem);
                    xmldoc.Save(selfXmlPath + "\\Config.xml");
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool SaveFileKey(string selfXmlFile, string key, string newvalue)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                // selfXmlFile is the full file path, with no name appended.
                xmldoc.Load(selfXmlFile);
                XmlNode xmlnode = xmldoc.SelectSingleNode("//" + key);
                if (xmlnode != null)
                {
                    xmlnode.InnerText = newvalue;
                    xmldoc.Save(selfXmlFile);
                }
                else
                {
                    XmlElement xmlelem = xmldoc.CreateElement(key);
                    xmlelem.InnerText = newvalue;
                    xmldoc.DocumentElement.AppendChild(xmlelem);
                    xmldoc.Save(selfXmlFile);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 获取配置节点的值
        /// </summary>
        /// <param name="key">要取键值</param>
        /// <param name="defaultValue">运行错误返回的默认值</param>
        /// <returns>按键对应的值，运行错误则是默认值</returns>
        /// 
        public string GetFileKey(string selfXmlPath, string key, string defaultValue)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            // Behaves like GetKey(selfXmlPath, key, defaultValue): it takes a full file path, does
            // not catch load errors, and returns defaultValue for a missing or empty node.
            xmldoc.Load(selfXmlPath);
            XmlNode xmlnode = xmldoc.SelectSingleNode("//" + key);
            if (xmlnode != null)
            {
                string str = xmlnode.InnerText;
                if (str == null || str.Length <= 0)
                    return defaultValue;
                return str;
            }
            return defaultValue;
        }





    }
}
