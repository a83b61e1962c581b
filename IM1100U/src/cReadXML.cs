/*
 * Loads an XML file into a DataTable named XmlData whose columns come from a caller-supplied list
 * of "name,type" strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;

namespace IM1100U
{
    public class cReadXML
    {
        public DataTable ReadXML(string file, List<string> tableschema)
        {
            DataTable ReturnDataTable = new DataTable("XmlData");
            try
            {
                using (System.IO.Stream xmlStream = new System.IO.FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    string[] xmlFormat;
                    foreach (string xmlFormatString in tableschema)
                    {
                        // Each entry is "name,type", and only "string" and "int" add a column; for
                        // example, "Id,int" gives an int column Id. Other types are skipped, and
                        // an entry without a comma throws on index 1.
                        xmlFormat = xmlFormatString.Split(',');
                        if (xmlFormat[1] == "string")
                        {
                            ReturnDataTable.Columns.Add(xmlFormat[0], typeof(string));
                        }
                        if (xmlFormat[1] == "int")
                        {
                            ReturnDataTable.Columns.Add(xmlFormat[0], typeof(int));
                        }

                    }

                    XmlReaderSettings readerSettings = new XmlReaderSettings();
                    // DTDs inside the file are parsed, but with the resolver set to null no
                    // external ones are fetched.
                    readerSettings.DtdProcessing = DtdProcessing.Parse;
                    readerSettings.XmlResolver = null;
                    using (XmlReader xmlReader = XmlReader.Create(xmlStream, readerSettings))
                    {
                        ReturnDataTable.ReadXml(xmlReader);
                    }
                    return ReturnDataTable;

                }
            }
            catch (Exception)
            {
                // Any failure returns the table as built so far, possibly with columns but no
                // rows, rather than throwing.
                return ReturnDataTable;
            }
        }

       
    }
}
