/*
 * Loads a four-column XML table and can keep only the rows whose pkey matches. It then reshapes
 * each remaining row's cht text into an eight-column table of comma-separated parts. getData reads
 * through clReadXML, filters with a DataTable.Select expression, then builds the output one row
 * per filtered row, keeping their order.
 */
using System;
using System.Data;
using CommLibrary;
using System.Collections.Generic;

namespace CommonFunction
{
    public static class clTempDataTable
    {
        /// <summary>
        /// 由檔案獲得Datatable
        /// </summary>
        public static DataTable getData(string sXmlFile, string spkey)
        {
            DataTable dt;
            clReadXML csxml = new clReadXML();
            List<string> tableschema = new List<string>();
            // Each schema entry is "column,type"; all four columns are read as strings.
            tableschema.Add("pkey,string");
            tableschema.Add("subno,string");
            tableschema.Add("cht,string");
            tableschema.Add("eng,string");
            DataTable dtt = csxml.ReadXML(sXmlFile, tableschema);
            // A null spkey throws here. An empty spkey skips filtering, so every row read is used.
            if (spkey.Length > 0)
            {
                dt = dtt.Clone();
                // Single quotes are doubled so the key stays one string literal in the filter
                // expression: O'Hara becomes pkey='O''Hara'.
                DataRow[] dr = dtt.Select("pkey='" + spkey.Replace("'", "''") + "'");
                if (dr.Length > 0)
                {
                    for (int i = 0; i < dr.Length; i++)
                    {
                        DataRow _nDr = dt.Rows.Add();
                        // Values are copied by column position, which lines up because the Clone
                        // above gives dt the same columns in the same order as dtt.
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

            // Only the cht text reaches the output; pkey, subno and eng are not carried into these
            // columns.
            DataTable dtCol = new DataTable();
            dtCol.Columns.Add("col1", typeof(string));
            dtCol.Columns.Add("col2", typeof(string));
            dtCol.Columns.Add("col3", typeof(string));
            dtCol.Columns.Add("col4", typeof(string));
            dtCol.Columns.Add("col5", typeof(string));
            dtCol.Columns.Add("col6", typeof(string));
            dtCol.Columns.Add("col7", typeof(string));
            dtCol.Columns.Add("col8", typeof(string));
            foreach (DataRow drt in dt.Rows)
            {
                // Drops the first and last character of cht and splits the rest on commas, so
                // "(a,b,c)" fills col1 to col3. Text shorter than two characters gives a row of
                // DBNull; more than eight parts throws. Columns after the last part stay DBNull.
                string sCht = drt["cht"].ToString();
                string[] sc = sCht.Length < 2 ? new string[0] : sCht.Substring(1, sCht.Length - 2).Split(',');
                DataRow _nDr = dtCol.Rows.Add();
                for (int y = 0; y < sc.Length; y++)
                    _nDr["col" + (y + 1).ToString()] = sc[y];
            }
            return dtCol;
        }
    }
}
