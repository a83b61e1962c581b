/*
 * Builds empty DataTables from a list of column descriptions. createDataTable makes every column a
 * string named by the item's text. doNewTable reads "name,Type" items and creates typed columns.
 */
using System;
using System.Data;
using System.Collections;

namespace MeldeLio
{
    public  class clCreateDataTable
    {
        public DataTable createDataTable(ArrayList alColumns)
        {
            DataTable myTable = new DataTable();
            for (int i = 0; i < alColumns.Count; i++)
            {

                // Each item's ToString is the column name with the default string type. A repeated
                // name makes Columns.Add throw.
                myTable.Columns.Add(alColumns[i].ToString());

            }
            return myTable;
        }

        #region 強型別建dataTable
        /// <summary>
        /// 強型別建dataTable
        /// </summary>
        /// <param name="TableName">表格名稱</param>
        /// <param name="alColumns">欄位集合</param>
        /// <returns>dataTable</returns>
        public static DataTable doNewTable(string TableName, ArrayList alColumns)
        {
            DataColumn column;
            DataTable myTable = new DataTable(TableName);

            // Columns are added in list order, so the item at index 0 becomes the first column.
            for (int i = 0; i < alColumns.Count; i++)
            {
                string s1 = alColumns[i].ToString();
                // The part after the first comma picks the type. An item with no comma throws
                // here, because index 1 does not exist.
                string s2 = s1.Split(',')[1];

                // Matching is exact and case-sensitive: "Qty,Int32" gives an int column named Qty.
                // "Qty,int" or any unlisted type adds no column, and the loop moves on.
                switch (s2)
                {
                    case "Int32":
                        column = new DataColumn((alColumns[i].ToString()).Split(',')[0], typeof(int));
                        myTable.Columns.Add(column);
                        break;
                    case "Int64":
                        column = new DataColumn((alColumns[i].ToString()).Split(',')[0], typeof(long));
                        myTable.Columns.Add(column);
                        break;
                    case "String":
                        column = new DataColumn((alColumns[i].ToString()).Split(',')[0], typeof(string));
                        myTable.Columns.Add(column);
                        break;
                    case "Decimal":
                        column = new DataColumn((alColumns[i].ToString()).Split(',')[0], typeof(decimal));
                        myTable.Columns.Add(column);
                        break;
                    case "DateTime":
                        column = new DataColumn((alColumns[i].ToString()).Split(',')[0], typeof(DateTime));
                        myTable.Columns.Add(column);
                        break;
                }
                
            }

            return myTable;
        }
        #endregion
    }
}
