/*
 * Reads an XML file into a table with string columns pkey, subno, cht and eng through cReadXML.
 * When a key is given, it returns only the rows whose pkey equals it, copied as text into a table
 * with the same columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace MeldeLio
{
   public static class cXmlDataTable
   {
        /// <summary>
        /// 由檔案獲得Datatable
        /// </summary>
       public static DataTable getData(string sXmlFile, string spkey)
       {
           DataTable dt;
           cReadXML csxml = new cReadXML();
           List<string> tableschema = new List<string>();
           tableschema.Add("pkey,string");
           tableschema.Add("subno,string");
           tableschema.Add("cht,string");
           tableschema.Add("eng,string");
           DataTable dtt= csxml.ReadXML(sXmlFile, tableschema);
           // A null spkey throws here. An empty one returns the table exactly as read, unfiltered.
           if (spkey.Length > 0)
           {
               dt = dtt.Clone();
               // Doubling single quotes keeps the key one literal in the filter, so O'Hara matches
               // the stored value O'Hara.
               DataRow[] dr = dtt.Select("pkey='" + spkey.Replace("'", "''") + "'");
               if (dr.Length > 0)
               {
                   for (int i = 0; i < dr.Length; i++)
                   {
                       DataRow _nDr = dt.Rows.Add();
                       // Copying by position works because Clone kept dtt's column order.
                       for (int y = 0; y < dtt.Columns.Count; y++)
                       {
                           _nDr[y] = dr[i][y].ToString();
                       }
                   }
               }
           }
           else
           {
               dt = dtt;
           }
           return dt;
       }
   }
}
