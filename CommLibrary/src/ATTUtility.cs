/*
 * Builds year and year/month lists for combo boxes, counted from today. It also formats today's
 * date, tests date, time and number strings by trying to convert them and catching any failure,
 * and computes minute differences, weekday numbers and the overlap between two time ranges. It
 * looks up a value in a DataTable and exports a DataSet to a delimited text file or to an .xls
 * workbook through the Jet OLE DB provider. The class has no fields, so every call stands alone;
 * isValidTime and isValidTimeMM build their test string from getToday. The two export methods
 * return false on the errors they catch and pass the message back through the ref ErrorMsg string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace CommLibrary
{
    /// <summary>
    /// 共用方法函式庫
    /// </summary>
    public class ATTUtility
    {
        /// <summary>
        /// Fills the box with 14 year strings, from one year before the current year to twelve
        /// years after it, inclusive. For a current year Y the items are Y-1, Y, …, Y+12.
        /// </summary>
        public void genYear(ToolStripComboBox ComBoxYear)
        {
            DateTime FromDate;
            DateTime ToDate;
            DateTime NowDate;
            FromDate = DateTime.Today;
            NowDate = FromDate;
            FromDate = FromDate.AddYears(-1);
            ToDate = NowDate.AddYears(12);
            // Clearing first means repeated calls replace the list instead of appending a second
            // copy.
            ComBoxYear.Items.Clear();
            for (DateTime d = FromDate; d <= ToDate; d = d.AddYears(1))
            {
                ComBoxYear.Items.Add(d.Year.ToString());
            }
        }
        /// <summary>
        /// 產生年月
        /// </summary>
        /// <param name="ComBoxMonth"></param>
        public void genYearMonth(ComboBox ComBoxMonth)
        {
            // Produces 16 "yyyy/MM" entries, from three months before the current month to twelve
            // months after it. Because the loop stops at d <= ToDate, both end months are
            // included.
            DateTime FromDate;
            DateTime ToDate;
            DateTime NowDate;
            FromDate = DateTime.Today;
            NowDate = FromDate;
            FromDate = FromDate.AddMonths(-3);
            ToDate = NowDate.AddMonths(12);
            ComBoxMonth.Items.Clear();
            for (DateTime d = FromDate; d <= ToDate; d = d.AddMonths(1))
            {
                // The {0:00} format pads the month to two digits, so March becomes "/03" and the
                // strings sort in date order.
                ComBoxMonth.Items.Add(d.Year.ToString() + "/" + String.Format("{0:00}", d.Month));
            }
        }
        /// <summary>
        /// Same list as the ComboBox overload, for a ToolStripComboBox.
        /// </summary>
        public void genYearMonth(ToolStripComboBox ComBoxMonth)
        {
            DateTime FromDate;
            DateTime ToDate;
            DateTime NowDate;
            FromDate = DateTime.Today;
            NowDate = FromDate;
            FromDate = FromDate.AddMonths(-3);
            ToDate = NowDate.AddMonths(12);
            ComBoxMonth.Items.Clear();
            for (DateTime d = FromDate; d <= ToDate; d = d.AddMonths(1))
            {
                ComBoxMonth.Items.Add(d.Year.ToString() + "/" + String.Format("{0:00}", d.Month));
            }
        }

        /// <summary>
        /// 取得系統日期(年月)
        /// </summary>
        /// <returns></returns>
        public string getTodayMonth()
        {
            DateTime Today;
            Today = DateTime.Today;
            // Gives the current year and month as "yyyy/MM", matching the items made by
            // genYearMonth.
            return Today.Year.ToString() + "/" + String.Format("{0:00}", Today.Month);
        }
        /// <summary>
        /// 取得系統日期(年月日)
        /// </summary>
        /// <returns></returns>
        public string getToday()
        {
            DateTime Today;
            Today = DateTime.Today;
            // Gives today as "yyyy/MM/dd" with zero-padded month and day, the same layout
            // getNextDate returns.
            return Today.Year.ToString() + "/" + String.Format("{0:00}", Today.Month) + "/" + String.Format("{0:00}", Today.Day);
        }

        /// <summary>
        /// 產生兩位數1~31日期格式
        /// </summary>
        /// <param name="ComBoxDays"></param>
        public void getDate31(ComboBox ComBoxDays)
        {
            // Always adds "01" through "31", whatever the month, so days such as 31 in a 30-day
            // month still appear.
            ComBoxDays.Items.Clear();
            for (Int32 i = 1; i <= 31; i++)
            {
                ComBoxDays.Items.Add(String.Format("{0:00}", i));
            }
        }
        /// <summary>
        /// 判斷日期有效性
        /// </summary>
        /// <param name="sDate"></param>
        /// <returns></returns>
        public bool isValidDate(string sDate)
        {
            try
            {
                // Parsing uses the current culture. An empty or unparsable string throws and gives
                // false, while a null string converts without an exception and so counts as valid.
                DateTime TestDate = Convert.ToDateTime(sDate);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 測試是否為有效時間
        /// </summary>
        /// <param name="sTime"></param>
        /// <returns></returns>
        public bool isValidTime(string sTime)
        {
            try
            {
                // Today's date is put in front so that only the time part decides the result;
                // "08:30" is tested as "<today> 08:30", and "25:00" fails.
                string TestDate = getToday() + " " + sTime;
                DateTime TestDateTime = Convert.ToDateTime(TestDate);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 測試是否為有效時間精確到秒
        /// </summary>
        /// <param name="sTime"></param>
        /// <returns></returns>
        public bool isValidTimeMM(string sTime)
        {
            try
            {
                // A ":00" seconds part is appended, so the input is expected to hold hours and
                // minutes only; "08:30" is tested as "<today> 08:30:00".
                string TestDate = getToday() + " " + sTime + ":00";
                DateTime TestDateTime = Convert.ToDateTime(TestDate);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 判斷數字有效性
        /// </summary>
        /// <param name="sNum"></param>
        /// <returns></returns>
        public bool isValidNum(string sNum)
        {
            try
            {
                // The value must fit Int16 (-32768 to 32767). "40000" overflows and "1.5" fails to
                // parse, and both give false.
                Int16 iValue = Convert.ToInt16(sNum);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 取得 dgv 的 EmpId
        /// </summary>
        /// <param name="dgvData"></param>
        /// <returns></returns>
        public string getDgvEmpID(DataGridView dgvData)
        {
            try
            {
                // If no row is current, CurrentRow is null and the outer catch returns "".
                Int32 iIndex = dgvData.CurrentRow.Index;
                string ss = "";
                try
                {
                    // A missing "Emp_Id" column or a null cell value throws here, and the inner
                    // catch turns either into "".
                    ss = dgvData.Rows[iIndex].Cells["Emp_Id"].Value.ToString();
                }
                catch
                {
                    ss = "";
                }
                return ss;
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 取得下一天
        /// </summary>
        /// <param name="strDate"></param>
        /// <param name="iDays"></param>
        /// <returns></returns>
        public string getNextDate(string strDate, Int32 iDays)
        {
            // An unparsable strIDate is not caught and throws to the caller. iDays may be
            // negative, and adding one day to a month's last day rolls over to "01" of the next
            // month.
            DateTime dtDate = Convert.ToDateTime(strDate);
            dtDate = dtDate.AddDays(iDays);
            return dtDate.Year.ToString() + "/" + String.Format("{0:00}", dtDate.Month) + "/" + String.Format("{0:00}", dtDate.Day);
        }
        /// <summary>
        /// 計算時間差
        /// </summary>
        /// <param name="strDT1"></param>
        /// <param name="strDT2"></param>
        /// <returns></returns>
        public double calcTimeDiff(string strDT1, string strDT2)
        {
            DateTime dtDT1;
            // A 19-character string is taken to be "yyyy/MM/dd HH:mm:ss". Cutting it to 16
            // characters drops the seconds, so such inputs differ only in whole minutes.
            if (strDT1.Length == 19)
            {
                dtDT1 = Convert.ToDateTime(strDT1.Substring(0, 16));
            }
            else
            {
                dtDT1 = Convert.ToDateTime(strDT1);
            }
            DateTime dtDT2;
            if (strDT2.Length == 19)
            {
                dtDT2 = Convert.ToDateTime(strDT2.Substring(0, 16));
            }
            else
            {
                dtDT2 = Convert.ToDateTime(strDT2);
            }
            // The result keeps its sign: it is positive when the first time is later, e.g. 10:30
            // minus 10:00 gives 30.
            TimeSpan tDiff = dtDT1 - dtDT2;
            return tDiff.TotalMinutes;
        }
        public double calcTimeDiff(DateTime dtDT1, DateTime dtDT2)
        {
            TimeSpan tDiff = new TimeSpan(0);
            // This overload always returns a non-negative number of minutes, with seconds kept.
            // Equal times take the else branch and give 0.
            if (DateTime.Compare(dtDT1, dtDT2) > 0)
            {
                tDiff = dtDT1 - dtDT2;
            }
            else
            {
                tDiff = dtDT2 - dtDT1;
            }
            return tDiff.TotalMinutes;
        }
        /// <summary>
        /// 計算班別查詢日期(1-7)
        /// </summary>
        /// <param name="sdate"></param>
        /// <returns></returns>
        public Int32 calcWeekday(string sdate)
        {
            DateTime dtTime = Convert.ToDateTime(sdate);
            Int32 iWeekDay = 0;
            // Maps Monday to 1 through Sunday to 7, unlike DayOfWeek, where Sunday is 0. Every
            // DayOfWeek value has a case, so a parsed date never returns 0.
            switch (dtTime.DayOfWeek)
            {
                case DayOfWeek.Monday: iWeekDay = 1; break;
                case DayOfWeek.Tuesday: iWeekDay = 2; break;
                case DayOfWeek.Wednesday: iWeekDay = 3; break;
                case DayOfWeek.Thursday: iWeekDay = 4; break;
                case DayOfWeek.Friday: iWeekDay = 5; break;
                case DayOfWeek.Saturday: iWeekDay = 6; break;
                case DayOfWeek.Sunday: iWeekDay = 7; break;
            }
            return iWeekDay;
        }
        /// <summary>
        /// 檢查兩個時間迄區間是否有重疊: 0 同 或不相關者 1 b1<=b2  2 b1>=b2 3 b1<=b2迄 4 b1>=b2迄 5 相同
        /// </summary>
        /// <param name="dtStart1"></param>
        /// <param name="dtEnd1"></param>
        /// <param name="dtStart2"></param>
        /// <param name="dtEnd2"></param>
        /// <returns></returns>
        public Int32 check2DateTimeRang(DateTime dtStart1, DateTime dtEnd1, DateTime dtStart2, DateTime dtEnd2)
        {
            // The non-short-circuit & evaluates every comparison but gives the same result as &&.
            // The identical-range test must come first because identical ranges would also match
            // the code-1 test.
            if ((dtStart1 == dtStart2) & (dtEnd1 == dtEnd2))
            {
                return 5;
            }
            else if ((dtStart2 >= dtStart1) & (dtStart2 <= dtEnd1) & (dtEnd2 >= dtStart1) & (dtEnd2 <= dtEnd1))
            {
                return 1;
            }
            else if ((dtStart2 <= dtStart1) & (dtStart2 <= dtEnd1) & (dtEnd2 >= dtStart1) & (dtEnd2 <= dtEnd1))
            {
                return 2;
            }
            else if ((dtStart2 >= dtStart1) & (dtStart2 <= dtEnd1) & (dtEnd2 >= dtStart1) & (dtEnd2 >= dtEnd1))
            {
                return 3;
            }
            else if ((dtStart2 <= dtStart1) & (dtStart2 <= dtEnd1) & (dtEnd2 >= dtStart1) & (dtEnd2 >= dtEnd1))
            {
                return 4;
            }
            else
                return 0;
        }

        /// <summary>
        /// 資料表單欄比對
        /// </summary>
        /// <param name="dtFind">資料來源</param>
        /// <param name="strKeyColumn">比對欄名</param>
        /// <param name="strGetColumn">回傳欄位</param>
        /// <param name="strFind">比對值</param>
        /// <returns></returns>
        public string dataTableFind(DataTable dtFind, string strKeyColumn, string strGetColumn, string strFind)
        {
            try
            {
                // Returns the get-column value of the first row whose key cell, as a string,
                // equals strFind exactly. No match, a null table and a missing column all return
                // "", the same as a matched empty value.
                if (dtFind != null)
                {
                    for (Int32 i = 0; i <= dtFind.Rows.Count - 1; i++)
                    {
                        if (dtFind.Rows[i][strKeyColumn].ToString() == strFind)
                        {
                            return dtFind.Rows[i][strGetColumn].ToString();
                        }
                    }
                    return "";
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }        

        /// <summary>
        /// 轉出成含欄名的字串檔
        /// </summary>
        /// <param name="source"></param>
        /// <param name="txtFileName"></param>
        /// <param name="separator"></param>
        /// <param name="Limit"></param>
        /// <param name="ColumnLine"></param>
        /// <param name="ErrorMsg"></param>
        /// <returns></returns>
        public bool SaveDataToTextEx(DataSet source, String txtFileName, String separator, String Limit, Boolean ColumnLine, ref String ErrorMsg)
        {
            // Only the first table is written. A DataSet with no tables returns false without
            // setting ErrorMsg.
            if (source.Tables.Count == 0)
                return false;
            // The check ignores case, so "a.TXT" is kept as it is and "a" becomes "a.txt".
            if (!txtFileName.ToLower().EndsWith(".txt")) txtFileName += ".txt";
            StreamWriter Text = null;
            try
            {
                // An existing file is overwritten, not appended to, and the text is written in the
                // system's default encoding.
                Text = new StreamWriter(txtFileName, false, System.Text.Encoding.Default);
                string headerLine = "";
                DataTable theTable = source.Tables[0];
                int ColumnQty = theTable.Columns.Count;
                int i;
                if (ColumnLine)
                {
                    foreach (DataColumn col in theTable.Columns)
                    {
                        // Each caption is wrapped in Limit on both sides and followed by the
                        // separator. With Limit "\"" and separator "," and columns A and B, the
                        // line becomes "A","B", once the trailing separator is removed on the next
                        // line.
                        headerLine += Limit + col.Caption + Limit + separator;
                    }
                    headerLine = headerLine.Remove(headerLine.Length - separator.Length);
                    Text.WriteLine(headerLine);
                }
                foreach (DataRow row in theTable.Rows)
                {
                    headerLine = "";
                    for (i = 0; i < ColumnQty; i++)
                    {
                        // Each cell is turned into a string by concatenation, so a DBNull value is
                        // written as an empty string between the Limit marks.
                        headerLine += Limit + row[i] + Limit + separator;
                    }
                    headerLine = headerLine.Remove(headerLine.Length - separator.Length);
                    Text.WriteLine(headerLine);
                }
                // The finally block runs after this return, so the writer is flushed and closed
                // before true reaches the caller.
                return true;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                ErrorMsg = e.Message;
                // Only IOException and UnauthorizedAccessException are turned into false; any
                // other exception passes to the caller.
                return false;
            }
            finally
            {
                // The writer is closed even when an exception not caught above escapes.
                if (Text != null) Text.Close();
            }
        }

        /// <summary>
        /// 轉出成Excel的檔案
        /// </summary>
        /// <param name="source">來源dataSet</param>
        /// <param name="excelFileName">所要建立的檔案名稱</param>
        /// <param name="ErrorMsg">輸出錯誤訊息</param>
        /// <returns></returns>
        public Boolean SaveDataToExcelEx(DataSet source, String excelFileName, ref String ErrorMsg)
        {
            // The check ignores case, so a name without ".xls" gets the extension appended.
            if (!excelFileName.ToLower().EndsWith(".xls")) excelFileName += ".xls";
            OleDbConnection myConn = null;
            try
            {
                // The Jet 4.0 provider with Excel 8.0 properties treats the workbook as a
                // database, so each DataTable is created as a sheet and filled with SQL
                // statements.
                string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFileName + ";Extended Properties=Excel 8.0;";
                myConn = new OleDbConnection(connStr);
                myConn.Open();
                OleDbCommand myCmd = new OleDbCommand();
                myCmd.Connection = myConn;
                string newTable, sCapVal, sValue;
                Int32 ColumnQty, iLine;
                foreach (DataTable Table in source.Tables)
                {
                    newTable = "";
                    sCapVal = "";
                    ColumnQty = Table.Columns.Count;
                    foreach (DataColumn Column in Table.Columns)
                    {
                        // Every column becomes varchar(200) named by its Caption, so all values
                        // are stored as text.
                        newTable = newTable + "[" + Column.Caption + "] varchar(200),";
                        sCapVal = sCapVal + "[" + Column.Caption + "],";
                    }
                    newTable = newTable.Remove(newTable.Length - 1);
                    sCapVal = sCapVal.Remove(sCapVal.Length - 1);
                    // One command object is reused for the CREATE and for every INSERT, so its
                    // parameters must be cleared before each new statement.
                    myCmd.Parameters.Clear();
                    myCmd.CommandText = "create table [" + Table.TableName + "] (" + newTable + ")";
                    myCmd.ExecuteNonQuery();
                    foreach (DataRow row in Table.Rows)
                    {
                        sValue = "";
                        myCmd.Parameters.Clear();
                        for (iLine = 0; iLine < ColumnQty; iLine++)
                        {
                            sValue = sValue + "?,";
                            // OLE DB binds the ? placeholders by position, not by name, so the
                            // order of the added parameters must match the column order in
                            // sCapVal. Each value is passed as its ToString() text.
                            myCmd.Parameters.AddWithValue("@p" + iLine, row[iLine].ToString());
                        }
                        sValue = sValue.Remove(sValue.Length - 1);
                        myCmd.CommandText = "INSERT INTO [" + Table.TableName + "] (" + sCapVal + ") VALUES(" + sValue + ")";
                        myCmd.ExecuteNonQuery();
                    }
                }
                // The connection is closed here and again in finally; closing an already closed
                // connection is allowed, so the second call does no harm.
                myConn.Close();
                return true;
            }
            catch (OleDbException e)
            {
                // Only OleDbException is reported through ErrorMsg; other exceptions pass to the
                // caller after finally closes the connection.
                ErrorMsg = e.Message;
                return false;
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }
        }
    }
}
