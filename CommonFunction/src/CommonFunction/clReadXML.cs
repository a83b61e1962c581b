/*
 * Builds a DataTable's columns from a list of "name,type" strings, then loads an XML file's rows
 * into it; any failure returns the table as built so far instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace CommonFunction
{
    public class clReadXML
    {

        /// <summary>
        /// 读取XML文件
        /// </summary>
        /// <param name="file"></param>
        /// <param name="tableschema">字段名:类型形式</param>
        /// <returns></returns>
        public DataTable ReadXML(string file, List<string> tableschema)
        {
            DataTable xmldt = new DataTable("XmlData");
            try
            {
                foreach (string sourcestr in tableschema)
                {
                    // Entries split on a comma, so "Age,int" adds column Age of type int; an entry
                    // with no comma throws and is caught below, and types other than string or int
                    // add no column.
                    string[] sourcestrs = sourcestr.Split(',');
                    if (sourcestrs[1] == "string")
                    {
                        xmldt.Columns.Add(sourcestrs[0], typeof(string));
                    }
                    if (sourcestrs[1] == "int")
                    {
                        xmldt.Columns.Add(sourcestrs[0], typeof(int));
                    }
                }
                using (Stream xmlstream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    xmldt.ReadXml(xmlstream);
                    return xmldt;
                }
            }
            catch (Exception)
            {
                // On a missing file, bad schema entry or parse error, the caller gets the partly
                // built table, possibly with columns but no rows.
                return xmldt;
            }
        }
    }
}
