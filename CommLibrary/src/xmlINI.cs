/*
 * Stores settings as child elements of a Settings root in an XML file named Config.xml. The
 * constructors create an empty file when none exists; the get methods return an element's text or
 * a default, and the save methods overwrite an element's text or append a new element. No path is
 * kept on the instance: each call loads the file afresh, and every save rewrites the whole file.
 * Overloads without a path use the application base folder, while others take either a folder or a
 * full file path, as noted below.
 */
using System;

using System.Windows.Forms;

namespace CommLibrary
{
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// XML設定檔處理，改用處理Single Tag...
    /// </summary>
    public class XmlINI
    {
        public XmlINI(){
            // The file goes in the application base folder; an existing file is left untouched.
            if (!System.IO.File.Exists(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + "Config.xml")) {
                XmlDocument doc = new XmlDocument();
                doc.InnerXml = "<Settings></Settings>";
                doc.Save(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + "Config.xml");
            }
        }
        /// <summary>
        /// Only this constructor uses inPath; the instance does not remember it, so the overloads
        /// without a path still use the application base folder.
        /// </summary>
        public XmlINI(string inPath)
        {
            string sPath = inPath + "\\" + "Config.xml";
            if (!System.IO.File.Exists(sPath)) {
                XmlDocument doc = new XmlDocument();
                doc.InnerXml = "<Settings></Settings>";
                doc.Save(sPath);
            }
        }

        /// <summary>
        /// 讀取XML中的key的值，沒有該key時，返回預設值
        /// </summary>
        /// <param name="key">Key名稱</param>
        /// <param name="defaultValue">預設值</param>
        /// <returns>key值</returns>
        public string GetKey(string selfXmlPath, string key, string defaultValue) {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Here selfXmlPath is the full path of the file, unlike in SaveKey(selfXmlPath, key,
            // newvalue), which treats it as a folder; a missing key is not written back.
            doc.Load(selfXmlPath);
            // The key becomes an element name in an XPath query that matches the first element of
            // that name at any depth; a key that is not valid XPath throws, and InnerText joins
            // all text inside the element.
            XmlNode selectSingleNode = doc.SelectSingleNode("//" + key);
            if (selectSingleNode != null) {
                string text = selectSingleNode.InnerText;
                // An element with no text is treated like a missing one.
                if (text != null && text.Length > 0) {
                    return text;
                }
                else {
                    return defaultValue;
                }
            }
            else {
                return defaultValue;
            }
        }

        /// <summary>
        /// 讀取XML檔案中的key的值，沒有該key時，返回預設值
        /// </summary>
        /// <param name="key">Key名稱</param>
        /// <param name="defaultValue">預設值</param>
        /// <returns>key值</returns>
        public string GetKey(string key, string defaultValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + "Config.xml");
            //selectSingleNode返回XML中第一個的key節點
            XmlNode selectSingleNode = doc.SelectSingleNode("//" + key);
          

            // Example: GetKey("Port", "5000") on an empty Settings file appends a Port element
            // holding 5000 and returns 5000, so the next call reads it from the file. An empty
            // default is saved as an empty element and is written again on every later call.
            if (selectSingleNode != null)
            {
                //獲取key節點中的value
                string text = selectSingleNode.InnerText;
                if (text != null && text.Length > 0)
                {
                    return text;
                }
                else
                {
                    //沒有取到值，返回預設值，並將該預設key添加到XML中    
                    SaveKey(key, defaultValue);
                    return defaultValue;
                }
            }
            else
            {
                //沒有取到值，返回預設值，並將該預設key添加到XML中    
                SaveKey(key, defaultValue);
                return defaultValue;
            }
        }
        
        /// <summary>
        /// 寫入key 和 newValue 到XML檔案中
        /// 如果XML中文字key節點，則更新這個節點
        /// 否則，添加一個key字段
        /// </summary>
        /// <param name="key">Key名稱</param>
        /// <param name="newValue">value值</param>
        /// <returns>true表示寫入成功，false表示異常終止</returns>
        public bool SaveKey(string key, string newvalue)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + "Config.xml");
            // An existing element anywhere in the file is updated; a new key is appended directly
            // under the root. CreateElement throws XmlException for a key that is not a valid XML
            // name, such as one starting with a digit, so failures surface as exceptions, and
            // every path that finishes returns true.
            XmlNode selectSingleNode = doc.SelectSingleNode("//" + key);
            if (selectSingleNode != null)
            {
                //該key字段已存在，更新該key節點的value.   
                selectSingleNode.InnerText = newvalue;
                doc.Save(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + "Config.xml");
                return true;
            }
            else
            {
                //該key字段已不存在，自動添加該key節點
                XmlElement xmlKey = doc.CreateElement(key);
				xmlKey.InnerText = newvalue;
				doc.DocumentElement.AppendChild(xmlKey);
                doc.Save(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\" + "Config.xml");
                return true;
            }
        }

        /// <summary>
        /// 寫入key 和 newValue 到XML檔案中 (指定路徑都是Config.xml)
        /// 如果XML中文字key節點，則更新這個節點
        /// 否則，添加一個key字段
        /// </summary>
        /// <param name="key">Key名稱</param>
        /// <param name="newValue">value值</param>
        /// <returns>true表示寫入成功，false表示異常終止</returns>
        public bool SaveKey(string selfXmlPath, string key, string newvalue)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // selfXmlPath is a folder here; Config.xml is appended to it.
            doc.Load(selfXmlPath + "\\" + "Config.xml");
            XmlNode selectSingleNode = doc.SelectSingleNode("//" + key);
            if (selectSingleNode != null)
            {
                //該key字段已存在，更新該key節點的value.   
                selectSingleNode.InnerText = newvalue;
                doc.Save(selfXmlPath + "\\" + "Config.xml");
                return true;
            }
            else
            {
                //該key字段已不存在，自動添加該key節點
                XmlElement xmlKey = doc.CreateElement(key);
                xmlKey.InnerText = newvalue;
                doc.DocumentElement.AppendChild(xmlKey);
                doc.Save(selfXmlPath + "\\" + "Config.xml");
                return true;
            }
        }

        /// <summary>
        /// 寫入key 和 newValue 到XML檔案中  (指定的完整路徑)
        /// 如果XML中文字key節點，則更新這個節點
        /// 否則，添加一個key字段
        /// </summary>
        /// <param name="key">Key名稱</param>
        /// <param name="newValue">value值</param>
        /// <returns>true表示寫入成功，false表示異常終止</returns>
        public bool SaveFileKey(string selfXmlFile, string key, string newvalue)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // selfXmlFile is the full file path, and the file must already exist.
            doc.Load(selfXmlFile);
            XmlNode selectSingleNode = doc.SelectSingleNode("//" + key);
            if (selectSingleNode != null) {
                //該key字段已存在，更新該key節點的value.   
                selectSingleNode.InnerText = newvalue;
                doc.Save(selfXmlFile);
                return true;
            }
            else {
                //該key字段已不存在，自動添加該key節點
                XmlElement xmlKey = doc.CreateElement(key);
                xmlKey.InnerText = newvalue;
                doc.DocumentElement.AppendChild(xmlKey);
                doc.Save(selfXmlFile);
                return true;
            }
        }

        /// <summary>
        /// 讀取XML檔案中的key的值，沒有該key時，返回預設值
        /// </summary>
        /// <param name="key">Key名稱</param>
        /// <param name="defaultValue">預設值</param>
        /// <returns>key值</returns>
        public string GetFileKey(string selfXmlPath, string key, string defaultValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // Same lookup as GetKey(selfXmlPath, key, defaultValue): a full file path, and a
            // missing or empty key returns the default without writing it.
            doc.Load(selfXmlPath);
            XmlNode selectSingleNode = doc.SelectSingleNode("//" + key);
            if (selectSingleNode != null)
            {
                string text = selectSingleNode.InnerText;
                if (text != null && text.Length > 0)
                {
                    return text;
                }
                else
                {
                    return defaultValue;
                }
            }
            else
            {
                return defaultValue;
            }
        }

    }

}
