/*
 * Exports DataSet or DataGridView contents to delimited text, to .xls sheets through the Jet OLE
 * DB provider, or to XML, and offers lookups, a one-way table difference and a stream copy. The
 * export methods return false and set ErrorMsg only for the exception types they catch. Any other
 * exception reaches the caller. The lookup helpers catch every exception and return an empty
 * result instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;

namespace CommLibrary
{
    public class DataSetFunction
    {

        #region SaveToTextEX
        /// <summary>
        /// 匯出dataSet成txt，使用tab字元為欄位之間的分隔符號。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="txtFileName"></param>
        /// <param name="separator">欄位之間的分隔符號。</param>
        /// <param name="Limit">欄位值之間的分隔符號(如果Limit為空，則看起來就會少一個Tab字元。</param>
        /// <param name="ColumnLine">是否要列印欄位訊息。</param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public bool SaveToTextEx(DataSet source, string txtFileName, string separator, string Limit, bool ColumnLine, ref string ErrorMsg)
        {
            // A DataSet with no tables returns false without setting ErrorMsg.
            if (source.Tables.Count == 0)
            {
                return false;
            }
            else
            {
                // The check ignores case, so "data.TXT" is kept, while "data.csv" becomes
                // "data.csv.txt".
                if (!txtFileName.ToLower().EndsWith(".txt")) txtFileName += ".txt";


                StreamWriter Output = null;
                try
                {
                    string lan = CommMsg.Language();
                    // Big5 is used when CommMsg.Language() returns "ZH-CHT" in any case; every
                    // other value writes UTF-16 with a byte-order mark.
                    switch (lan.ToUpper())
                    {
                        case "ZH-CHT":
                            Output = new StreamWriter(txtFileName, false, System.Text.Encoding.GetEncoding("big5"));
                            break;
                        default:
                            Output = new StreamWriter(txtFileName, false,System.Text.Encoding.Unicode);
                            break;
                    }

                    string writeLine = "";
                    // Only the first table is exported; other tables in the DataSet are ignored.
                    DataTable dTable = source.Tables[0];
                    int colNum = dTable.Columns.Count;
                    if (ColumnLine)
                    {
                        foreach (DataColumn cell in dTable.Columns)
                        {
                            // Each caption is wrapped in Limit and followed by separator: with
                            // Limit "\"", separator "," and columns A and B, this builds
                            // "\"A\",\"B\"," and the trim below leaves "\"A\",\"B\"".
                            writeLine = writeLine + Limit + cell.Caption + Limit + separator;
                        }
                        // With an empty separator nothing is trimmed and fields run together, set
                        // apart only by Limit.
                        if (separator.Length > 0)
                        {
                            writeLine = writeLine.Remove(writeLine.Length - separator.Length);
                        }
                        Output.WriteLine(writeLine);

                    }

                    foreach (DataRow row in dTable.Rows)
                    {
                        writeLine = "";
                        for (int i = 0; i < colNum; i++)
                        {
                            // Values are turned into text by string concatenation, so DBNull and
                            // null cells come out as empty text.
                            writeLine = writeLine + Limit + row[i] + Limit + separator;
                        }
                        if (separator.Length > 0)
                            writeLine = writeLine.Remove(writeLine.Length - separator.Length);
                        Output.WriteLine(writeLine);

                    }
                    return true;
                }
                catch (Exception Exp) when (Exp is IOException || Exp is UnauthorizedAccessException)
                {
                    ErrorMsg = Exp.Message;
                    return false;
                }
                finally
                {
                    // Closing flushes the writer, and it also runs on the success path, so the
                    // file is complete before true reaches the caller.
                    if (Output != null) Output.Close();
                }



            }
        }

        #endregion

        #region SaveToExcelEX
        public bool SaveToExcelEx(DataSet source, string excelFileName, ref string ErrorMsg)
        {
            // Adds .xls unless the name already ends in it, in any case.
            if (!excelFileName.ToLower().EndsWith(".xls")) excelFileName += ".xls";
            OleDbConnection objConn = null;
            try
            {
                // The Excel 8.0 extended property makes Jet treat the workbook as a database, with
                // each sheet as a table.
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + excelFileName + ";" + "Extended Properties=Excel 8.0;";
                objConn = new OleDbConnection(connectionString);
                objConn.Open();
                OleDbCommand objCmd = new OleDbCommand();
                objCmd.Connection = objConn;

                // Each DataTable becomes its own sheet, named after its TableName.
                foreach (DataTable Table in source.Tables)
                {
                    //Create Table
                    string create = "";
                    string insert = "";
                    string strcol = "";
                    int ColumnQty = Table.Columns.Count;
                    foreach (DataColumn column in Table.Columns)
                    {
                        // Every column is created as varchar(200) whatever its DataType, and
                        // values are written as their ToString text.
                        create += "[" + column.Caption + "] varchar(200),";
                        strcol += "[" + column.Caption + "],";
                    }

                    // Drops the trailing comma from the column list.
                    create = create.Remove(create.Length - 1);
                    strcol = strcol.Remove(strcol.Length - 1);
                    objCmd.Parameters.Clear();
                    objCmd.CommandText = "create table [" + Table.TableName + "] (" + create + ")";
                    objCmd.ExecuteNonQuery();

                    //寫入資料
                    foreach (DataRow row in Table.Rows)
                    {
                        insert = "";
                        objCmd.Parameters.Clear();
                        for (int i = 0; i < ColumnQty; i++)
                        {
                            // OLE DB parameters bind by position to the ? marks, so the "@p" names
                            // are only labels; the order of AddWithValue calls must follow the
                            // column order.
                            insert += "?,";
                            objCmd.Parameters.AddWithValue("@p" + i, row[i].ToString());
                        }
                        insert = insert.Remove(insert.Length - 1);

                        // Table and column names are put into the SQL text in brackets, while cell
                        // values go in only as parameters.
                        objCmd.CommandText = "INSERT INTO [" + Table.TableName + "] (" + strcol + ") VALUES(" + insert + ")";
                        objCmd.ExecuteNonQuery();
                    }
                }
                // The connection is closed here and again in finally; a second Close on a closed
                // connection does nothing.
                objConn.Close();

                return true;
            }
            catch (OleDbException Exp)
            {
                ErrorMsg = Exp.Message;
                return false;
            }
            finally
            {
                if (objConn != null) objConn.Close();
            }
        }
        #endregion

        #region SaveToExcelEx
        /// <summary>
        /// 匯出DataGridView NOTE : excelFileName如果有存在，那麼會被覆蓋掉。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="excelFileName"></param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public bool SaveToExcelEx(DataGridView source, string excelFileName, ref string ErrorMsg)
        {
            // Adds .xls unless the name already ends in it, in any case.
            if (!excelFileName.ToLower().EndsWith(".xls")) excelFileName += ".xls";
            OleDbConnection objConn = null;
            try
            {
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + excelFileName + ";" + "Extended Properties=Excel 8.0;";
                objConn = new OleDbConnection(connectionString);
                objConn.Open();
                OleDbCommand objCmd = new OleDbCommand();
                objCmd.Connection = objConn;
                string create = "";
                string insert = "";
                string strcol = "";
                // ColumnQty counts hidden columns too; the visibility test below keeps the
                // placeholders aligned with the visible header list.
                int ColumnQty = source.ColumnCount;
                // Only visible columns go into the sheet, in column collection order, and their
                // HeaderText becomes the field name.
                foreach (DataGridViewColumn column in source.Columns)
                {
                    if (column.Visible)
                    {
                        create += "[" + column.HeaderText + "] varchar(200),";
                        strcol += "[" + column.HeaderText + "],";
                    }
                }

                create = create.Remove(create.Length - 1);
                strcol = strcol.Remove(strcol.Length - 1);


                //先做刪除。
                try
                {
                    // Removes an existing Output sheet first, so each export replaces the earlier
                    // one.
                    objCmd.CommandText = "DROP TABLE [" + "Output" + "] ";
                    objCmd.ExecuteNonQuery();
                }
                catch (Exception) { }
                // The sheet is always named Output, whatever the grid is called.
                objCmd.CommandText = "create table [" + "Output" + "] (" + create + ")";
                objCmd.ExecuteNonQuery();

                //寫入資料
                foreach (DataGridViewRow row in source.Rows)
                {
                    insert = "";
                    objCmd.Parameters.Clear();
                    for (int i = 0; i < ColumnQty; i++)
                    {
                        // A placeholder and a parameter are added only for visible cells, so their
                        // count and order match strcol.
                        if (row.Cells[i].Visible)
                        {
                            // Values are cut to 200 characters to fit the varchar(200) columns; a
                            // null cell Value is written as empty text.
                            if (Convert.ToString(row.Cells[i].Value).Length > 200)
                            {
                                insert += "?,";
                                objCmd.Parameters.AddWithValue("@p" + i, Convert.ToString(row.Cells[i].Value).Substring(0,200));
                            }
                            else
                            {
                                insert += "?,";
                                objCmd.Parameters.AddWithValue("@p" + i, Convert.ToString(row.Cells[i].Value));
                            }
                        }
                    }
                    insert = insert.Remove(insert.Length - 1);

                    // Every grid row is written, one INSERT each, with its visible cell values
                    // bound to the placeholders in order.
                    objCmd.CommandText = "INSERT INTO [" + "Output" + "] (" + strcol + ") VALUES(" + insert + ")";
                    objCmd.ExecuteNonQuery();
                }
                objConn.Close();

                return true;
            }
            catch (OleDbException Exp)
            {
                // Only OleDbException is turned into false and ErrorMsg; other exceptions reach
                // the caller.
                ErrorMsg = Exp.Message;
                return false;
            }
            finally
            {
                if (objConn != null) objConn.Close();
            }
        }
        #endregion

        #region SaveToXmlEX
        /// <summary>
        /// 匯出dataSet成Xml 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="txtFileName"></param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public bool SaveToXmlEx(DataSet source, string txtFileName, ref string ErrorMsg)
        {
            try
            {
                // WriteXml with only a file name writes the data without the schema and replaces
                // any existing file.
                source.WriteXml(txtFileName);

                return true;
            }
            catch (Exception Exp) when (Exp is IOException || Exp is UnauthorizedAccessException)
            {
                ErrorMsg = Exp.Message;
                return false;
            }
        }
        #endregion

        #region dataTableFind
        /// <summary>
        /// 搜尋dataTable資料，回傳值:string
        /// </summary>
        /// <param name="dtFind">dataTable</param>
        /// <param name="strKeyColumn">Column Key字串</param>
        /// <param name="strGetColumn">搜尋數值符合時，回傳此的Columns資料(String)</param>
        /// <param name="strFind">Key要搜尋的字串</param>
        /// <returns>回傳失敗時會回傳空字串。</returns>
        public string dataTableFind(DataTable dtFind, string strKeyColumn, string strGetColumn, string strFind)
        {
            try
            {
                if (dtFind != null)
                {
                    // Linear scan that returns the strGetColumn value of the first row whose key
                    // cell, as text, equals strFind exactly, with case counted.
                    for (int j = 0; j <= dtFind.Rows.Count - 1; j++)
                    {

                        // A column name missing from the table throws, and the catch below turns
                        // that into "".
                        if (dtFind.Rows[j][strKeyColumn].ToString() == strFind)
                        {
                            return dtFind.Rows[j][strGetColumn].ToString();
                        }

                    }
                    // "" is returned both for no match and for an error, which cannot be told
                    // apart from a matching row whose value is empty.
                    return "";
                }
                return "";
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region dataTableFind
        /// <summary>
        /// 搜尋dataTable資料，回傳值:string
        /// </summary>
        /// <param name="dtFind">dataTable</param>
        /// <param name="strKeyColumn">Column Key字串</param>
        /// <param name="strGetColumn">搜尋數值符合時，回傳此的Columns資料(String)</param>
        /// <param name="strFind">Key要搜尋的字串</param>
        /// <returns>回傳失敗時會回傳空字串。</returns>
        public string dataTableFind(DataTable dtFind, string strKeyColumn, string strGetColumn, string strFind, ref int iStartRow)
        {
            string strReturn = null;
            try
            {
                if (dtFind != null)
                {
                    // The scan starts at iStartRow, and on a match iStartRow is set to that row,
                    // so the caller must pass iStartRow + 1 to get the next match.
                    for (int j = iStartRow; j <= dtFind.Rows.Count - 1; j++)
                    {
                        if (dtFind.Rows[j][strKeyColumn].ToString() == strFind)
                        {
                            // Example: if rows 2 and 5 match, start 0 gives row 2; start 3 gives
                            // row 5; start 6 gives "" and sets iStartRow to -1.
                            iStartRow = j;
                            strReturn = dtFind.Rows[j][strGetColumn].ToString();
                            return strReturn;
                        }
                    }
                    // -1 marks no further match, and the same value is set for a null table or an
                    // error.
                    iStartRow = -1;
                    strReturn = "";
                }
                else
                {
                    iStartRow = -1;
                    strReturn = "";
                }
            }
            catch
            {
                // A negative start row fails on Rows[j] and also ends here with -1 and "".
                iStartRow = -1;
                strReturn = "";
            }

            return strReturn;
        }
        #endregion

        #region dataTableSelect
        /// <summary>
        /// 搜尋dataTable資料行，回傳值:DataRow陣列
        /// </summary>
        /// <param name="dsIn">dataset</param>
        /// <param name="strSelectSQL">搜尋條件</param>
        /// <returns>回傳失敗時會回傳空陣列。</returns>
        public DataRow[] dataTableSelect(DataSet dsIn, string strSelectSQL)
        {
            // Starts as an empty array, so a null DataSet, a DataSet with no tables or an invalid
            // filter all return zero rows.
            DataRow[] dr = new DataRow[0];
            try
            {

                // Only the first table is searched; strSelectSQL uses the DataTable.Select
                // filter-expression syntax, not SQL.
                dr = dsIn.Tables[0].Select(strSelectSQL);

            }
            catch
            {

            }
            return dr;
        }
        #endregion

        /// <summary>
        /// 比較兩個Table差異，用在log確認比較多，所以這個方式產生。
        /// </summary>
        public DataTable CompareDataTables(DataTable first, DataTable second)
        {
            // Copies are renamed so that both fit in one DataSet; the callers' tables keep their
            // names.
            DataTable firstCopy = first.Copy();
            firstCopy.TableName = "FirstTable";
            DataTable secondCopy = second.Copy();
            secondCopy.TableName = "SecondTable";

            // Create Empty Table 
            DataTable table = new DataTable("Difference");
            try
            {
                // Must use a Dataset to make use of a DataRelation object 
                using (DataSet ds = new DataSet())
                {

                    // Add tables 
                    ds.Tables.AddRange(new DataTable[] { firstCopy, secondCopy });

                    // Get Columns for DataRelation 
                    DataColumn[] firstColumns = new DataColumn[ds.Tables[0].Columns.Count];
                    // Every column takes part in matching, so two rows count as the same only when
                    // all their values agree.
                    for (int i = 0; i < firstColumns.Length; i++)
                    {
                        firstColumns[i] = ds.Tables[0].Columns[i];
                    }

                    DataColumn[] secondColumns = new DataColumn[ds.Tables[1].Columns.Count];
                    for (int i = 0; i < secondColumns.Length; i++)
                    {
                        secondColumns[i] = ds.Tables[1].Columns[i];
                    }

                    // Create DataRelation 
                    DataRelation r = new DataRelation(string.Empty, firstColumns, secondColumns, false);
                    ds.Relations.Add(r);

                    // Create columns for return table 
                    for (int i = 0; i < first.Columns.Count; i++)
                    {
                        // The result has the first table's column names and types but no rows yet.
                        table.Columns.Add(first.Columns[i].ColumnName, first.Columns[i].DataType);
                    }

                    // If FirstTable row not in SecondTable, add to return table. 
                    table.BeginLoadData();

                    // One-way difference: a row of the first table is kept when no row of the
                    // second table has all the same values; rows found only in the second table
                    // are never reported.
                    foreach (DataRow parentrow in ds.Tables[0].Rows)
                    {
                        DataRow[] childrows = parentrow.GetChildRows(r);
                        if (childrows == null || childrows.Length == 0)
                            table.LoadDataRow(parentrow.ItemArray, true);
                    }
                    table.EndLoadData();
                }
            }
            catch (Exception Exp)
            {
                throw Exp;
            }

            return table;

        }


        /// <summary>
        /// The try block is empty, so the method returns null whatever dates are passed.
        /// </summary>
        public object DataSetFirstLast(string strStartDate, string strEndDate)
        {
            object objReturn = null;
            try
            {

            }
            catch (Exception) { }
            return objReturn;
        }


        /// <summary>
        /// Copies the contents of input to output. Doesn't close either stream.
        /// </summary>
        public static void CopyStream(Stream input, Stream output)
        {
            // Copies in 2000-byte chunks from the input's current position until Read returns 0.
            byte[] buffer = new byte[2000];
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
            // Flushes the output, but leaves both streams open and positioned at their ends.
            output.Flush();
        }
    }
}
