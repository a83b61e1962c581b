/*
 * Builds a DataTable from a column list, then fills it from an XML file through DataTable.ReadXml.
 * Failures are caught and return the table as far as it was built.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace MeldeLio
{
   public class cReadXML
    {
       /// <summary>
       /// 讀取xml檔內容，放置於dataTable
       /// </summary>
       /// <param name="file">XML檔路徑</param>
       /// <param name="tableschema">欄位名稱與型別</param>
       /// <returns>資料集合</returns>
       public DataTable ReadXML(string file, List<string> tableschema)
       {
           DataTable table = new DataTable("XmlData");
           try
           {
               foreach (var item in tableschema)
               {
                   string[] sw = item.Split(',');
                   // Only the type names "string" and "int" add a column. Any other type is
                   // skipped, so "qty,int" gives an int column and "qty,Int32" gives none.
                   if (sw[1] == "string")
                   {
                       table.Columns.Add(sw[0], typeof(string));
                   }
                   if (sw[1] == "int")
                   {
                       table.Columns.Add(sw[0], typeof(int));
                   }
               }
               // An entry without a comma, a missing file or unreadable XML lands in the catch
               // below. The caller then gets the columns and any rows added before the failure.
               using (Stream stream = new FileStream(file, FileMode.Open, FileAccess.Read))
               {
                   table.ReadXml(stream);
                   return table;
               }

           }
           catch (Exception)
           {

               return table;
           }
       }
    }
}
