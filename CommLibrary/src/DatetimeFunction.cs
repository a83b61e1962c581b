/*
 * Produces the current date and time in several fixed text patterns, checks whether strings are
 * valid dates or times, and measures the distance between two moments. All parsing goes through
 * Convert.ToDateTime, so it follows the current culture's date order and separators. The class has
 * no fields, so any instance gives the same results; getDateTime, isValidTime and isValidTimeMM
 * build on getToday or calcWeekday. Methods without a try block pass a parse failure to the caller
 * as an exception, while the isValid methods and calc2DayDiff turn it into false or NaN.
 */
using System;
using System.Globalization;



namespace CommLibrary
{
    public class DateTimeFunction
    {
        /// <summary>
        /// Get Now Culture_DateTime, return as DateTime
        /// </summary>
        /// <returns></returns>
        public static DateTime getCultureDateTime()
        {
            System.DateTime dtNow = DateTime.Now;

            CultureInfo ci = new CultureInfo(CultureInfo.CurrentCulture.Name);

            // Converting a DateTime to DateTime returns the same value, so the culture passed in
            // leaves the result equal to DateTime.Now.
            return Convert.ToDateTime(dtNow, ci); 
        }
        /// <summary>
        /// 取得現在月份
        /// </summary>
        /// <returns>return:yyyy/MM</returns>
        public string getTodayMonth()
        {
            DateTime dtNow = DateTime.Today;
            // The month is padded to two digits, so month 3 gives yyyy/03; here the slash is a
            // literal character, unlike in the ToString patterns below.
            return dtNow.Year.ToString() + "/" + string.Format("{0:00}", dtNow.Month);
        }
        /// <summary>
        /// 取得現在日期
        /// </summary>
        /// <returns>return:yyyy/MM/dd</returns>
        public string getToday()
        {
            // In a custom pattern '/' stands for the current culture's date separator, so a
            // culture that uses '-' gets yyyy-MM-dd; ':' in the time patterns works the same way.
            return DateTime.Now.ToString("yyyy/MM/dd");
        }
        /// <summary>
        /// 取得現在日期
        /// </summary>
        /// <returns>return:yyyyMMdd</returns>
        public string getTodayYYYYMMDD()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }
        public string getNow()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }

        /// <summary>
        /// 取得現在日期、時間
        /// </summary>
        /// <param name="sOption">1:yyyyMMdd HHmmss／ 2:yyyyMMddWHHmmss／其他:yyyy/MM/dd HH:mm:ss</param>
        /// <returns></returns>
        public string getDateTime(string sOption)
        {
            // Now is read once, so every part of option 2 describes the same moment.
            DateTime dt = DateTime.Now;
            string rString = "";

            switch (sOption)
            {
                case "1":
                    rString = dt.ToString("yyyyMMdd HHmmss");
                    break;
                case "2":
                    // Option 2 puts the weekday digit from calcWeekday, 1 for Monday to 7 for
                    // Sunday, between date and time: a Wednesday at 14:05:09 gives
                    // yyyyMMdd3140509.
                    rString = dt.ToString("yyyyMMdd") + calcWeekday(dt.ToString("yyyy/MM/dd")) + dt.ToString("HHmmss");
                    break;
                default:
                    rString = dt.ToString("yyyy/MM/dd HH:mm:ss");
                    break;
            }
            return rString;
        }


        /// <summary>
        /// 判斷字串是否為正確日期格式
        /// </summary>
        /// <param name="sDate">yyyyMMdd或yyyy/MM/dd</param>
        /// <returns></returns>
        public bool isValidDate(string sDate)
        {
            try
            {
                // Length picks the format. A 10-character string is parsed as it is, so any form
                // the culture accepts passes, while an impossible day such as the 30th of February
                // throws and gives false, as does a null string.
                if (sDate.Length == 10)//格式yyyy/MM/dd
                {
                    DateTime dtOutPut = System.Convert.ToDateTime(sDate);
                    return true;
                }
                else if (sDate.Length == 8)//格式yyyyMMdd
                {
                    // The eight characters are split into year, month and day with slashes
                    // between, so a month of 13 or any letter fails to parse and gives false.
                    DateTime dtOutPut = System.Convert.ToDateTime(sDate.Substring(0,4) + "/" + sDate.Substring(4, 2) + "/" + sDate.Substring(6, 2));
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 判斷字串是否為正確時間格式
        /// </summary>
        /// <param name="sTime">HH:mm:ss</param>
        /// <returns></returns>
        public bool isValidTime(string sTime)
        {
            try
            {
                // Today's date is put in front so the text parses as a full date and time;
                // 25:00:00 or 12:60:00 throws and gives false.
                string sDateTime = this.getToday() + " " + sTime;
                DateTime dtOutPut = System.Convert.ToDateTime(sDateTime);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 判斷字串是否為正確時間格式（時:分）
        /// </summary>
        /// <param name="sTime">HH:mm</param>
        /// <returns></returns>
        public bool isValidTimeMM(string sTime)
        {
            try
            {
                string sDateTime = this.getToday() + " " + sTime +":00";
                DateTime dtOutPut = System.Convert.ToDateTime(sDateTime);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取得下一天之日
        /// </summary>
        /// <param name="strDate">輸入日期 yyyy/MM/dd</param>
        /// <param name="iDays">加幾天</param>
        /// <returns></returns>
        public string getNextDate(string strDate, int iDays)
        {
            DateTime dt = System.Convert.ToDateTime(strDate);
            // A negative iDays moves backwards; month and year roll over, so the 31st plus 1 day
            // gives the 1st of the next month.
            dt = dt.AddDays(iDays);
            return dt.Year.ToString() + "/" + string.Format("{0:00}", dt.Month) + "/" + string.Format("{0:00}", dt.Day);
        }
        /// <summary>
        /// 回傳兩個時段，相隔時間
        /// 計算當下時間與開始時間（分鐘）
        /// </summary>
        /// <param name="strDT1">格式 yyyy/MM/dd HH:mm</param>
        /// <param name="strDT2">格式 yyyy/MM/dd HH:mm</param>
        /// <returns>DT1-DT2 = X 分鐘</returns>
        public double calcTimeDiff(string strDT1, string strDT2)
        {
            DateTime dtDT1;
            // A 19-character value carries seconds, and only its first 16 characters, up to the
            // minutes, are kept: 10:30:59 minus 10:29:00 gives 1, not about 1.98. Other lengths
            // keep any seconds. The result is negative when strDT1 is earlier.
            if (strDT1.Length == 19)
            {
                dtDT1 = System.Convert.ToDateTime(strDT1.Substring(0, 16));
            }
            else
            {
                dtDT1 = System.Convert.ToDateTime(strDT1);
            }

            DateTime dtDT2;
            if (strDT2.Length == 19)
            {
                dtDT2 = System.Convert.ToDateTime(strDT2.Substring(0, 16));
            }
            else
            {
                dtDT2 = System.Convert.ToDateTime(strDT2);
            }

            return (dtDT1 - dtDT2).TotalMinutes;
        }


        /// <summary>
        /// Unlike the string overload, this one returns the distance without sign and keeps
        /// seconds, so moments 90 seconds apart give 1.5 in either order.
        /// </summary>
        public double calcTimeDiff(DateTime dtDT1, DateTime dtDT2)
        {
            TimeSpan ts = new TimeSpan();

            if (DateTime.Compare(dtDT1, dtDT2) > 0)
            {
                ts = dtDT1 - dtDT2;
            }
            else
            {
                ts = dtDT2 - dtDT1;
            }            

            return ts.TotalMinutes;
        }



        /// <summary>
        /// 取得星期幾
        /// </summary>
        /// <param name="sdate">日期格式 yyyy/MM/dd</param>
        /// <returns></returns>
        public int calcWeekday(string sdate)
        {
            DateTime datetime = System.Convert.ToDateTime(sdate);
            int iweekday = 0;
            // DayOfWeek numbers Sunday as 0; this switch maps Monday to 1 through Sunday to 7 and
            // covers all seven days.
            switch (datetime.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    iweekday = 1;
                    break;
                case DayOfWeek.Tuesday:
                    iweekday = 2;
                    break;
                case DayOfWeek.Wednesday:
                    iweekday = 3;
                    break;
                case DayOfWeek.Thursday:
                    iweekday = 4;
                    break;
                case DayOfWeek.Friday:
                    iweekday = 5;
                    break;
                case DayOfWeek.Saturday:
                    iweekday = 6;
                    break;
                case DayOfWeek.Sunday:
                    iweekday = 7;
                    break;
            }
            return iweekday;
        }


        /// <summary>
        /// 計算兩個時間相差多少天
        /// </summary>
        /// <param name="sDate"></param>
        /// <returns></returns>
        public double calc2DayDiff(string sDate1,string sDate2)
        {
            try
            {
                DateTime date1 = System.Convert.ToDateTime(sDate1);
                DateTime date2 = System.Convert.ToDateTime(sDate2);
                // Signed and fractional: a time 12 hours after the other gives 0.5, and date-only
                // strings give whole numbers.
                return (date1 - date2).TotalDays;

            }
            catch (Exception)
            {
                // NaN, which no two valid dates give, marks a date that cannot be parsed.
                return double.NaN;
            }
        }


        public bool IsBetweenTimeRange(string sInTime, string sBeginTime, string sEndTime)
        {

            // Culture-aware string comparison, inclusive at both ends. It follows time order only
            // when all three strings share one zero-padded width such as HH:mm:ss, and a range
            // across midnight, like 22:00 to 02:00, contains no time at all.
            if (sInTime.CompareTo(sBeginTime)>=0 & sEndTime.CompareTo(sInTime)>=0)
            {
                    return true;
            }
            else
            {
                return false;
            }


        }




    }
}
