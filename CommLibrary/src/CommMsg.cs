/*
 * Static helpers shared by a Windows Forms program: message boxes, input validators, conversions
 * between bytes, hex, BCD and strings, daily log and record writers, launchers for an external
 * archiver and a batch-driven file comparison, and saving and restoring form control values
 * through XmlINI. GetText is the lookup behind the localized boxes: each call picks the language
 * from Language\LanguageSet.xml or, failing that, the UI culture, then reads the entry from that
 * language's folder. Dated paths come from the clock at call time, and several file helpers report
 * failure through a return value or swallow the error instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Data;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Management;

namespace CommLibrary
{
    public class CommMsg
    {
        /// <summary>
        /// 本約定語言的檔案
        /// </summary>
        public static string _languageFile = "HDLanguage.hdres";
        public static string strAdmin;
        public static int iEdit;
        public static int iOpen;
        public static string strUser;
        public static string strUserId;
        public static string strEmpID;
        /// <summary>
        /// 訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        public static void Myinformation(string MyMessage)
        {
            // The caption is fetched through GetText on every display; since GetText returns an
            // empty string when the language file or entry is missing, the box then shows no
            // caption rather than failing.
            MessageBox.Show(MyMessage, GetText("STRINGS", "", "STRING", "STR_WCLPatrol_002"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 警告訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        public static void MyWarning(string MyMessage)
        {
            MessageBox.Show(MyMessage, GetText("STRINGS", "", "STRING", "STR_WCLPatrol_002"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// 錯誤訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        public static void MyError(string MyMessage)
        {
            MessageBox.Show(MyMessage, GetText("STRINGS", "", "STRING", "STR_WCLPatrol_002"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// 選取指所訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        /// <returns></returns>
        public static bool MyQuestion(string MyMessage)
        {
            // Only Cancel gives false; closing an OK/Cancel box with Esc or the close button also
            // reports Cancel, so that counts as a refusal too.
            if (MessageBox.Show(MyMessage, GetText("STRINGS", "", "STRING", "STR_WCLPatrol_002"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return false;
            else
                return true;
        }
        /// <summary>
        /// 訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        public static void MyinformationE(string MyMessage)
        {
            // Fixed English captions with no GetText lookup, so the E variants work even when no
            // language file is present.
            MessageBox.Show(MyMessage, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 警告訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        public static void MyWarningE(string MyMessage)
        {
            MessageBox.Show(MyMessage, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        /// <summary>
        /// 錯誤訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        public static void MyErrorE(string MyMessage)
        {
            MessageBox.Show(MyMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// 選取指所訊息框
        /// </summary>
        /// <param name="MyMessage"></param>
        /// <returns></returns>
        public static bool MyQuestionE(string MyMessage)
        {
            if (MessageBox.Show(MyMessage, "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return false;
            else
                return true;
        }
        public static string MyDate()
        {
            // Eight digits, year then month then day, zero padded and unseparated; AppendLog and
            // the record folders use the same pattern for their daily names.
            return DateTime.Now.ToString("yyyyMMdd");
        }
        public static string MyTime()
        {
            // 24-hour clock; in a .NET custom format ':' stands for the culture's time separator,
            // so the output can differ under some cultures.
            return DateTime.Now.ToString("HH:mm:ss");
        }
        public static string Language(string xmlPath)
        {
            // Reads the ActiveLanguage key of the given XML file through XmlINI with null as the
            // fallback; GetText takes a null result as not set and then uses the UI culture
            // instead.
            CommLibrary.XmlINI objXmlINI = new CommLibrary.XmlINI();

            return objXmlINI.GetKey(xmlPath, "ActiveLanguage", null);
        }
        public static string Language()
        {
            return GetCurrentLanguage();
        }
        private static string GetCurrentLanguage()
        {
            string strLanguage = string.Empty;

            // The culture name, e.g. "zh-TW", is upper-cased before matching, so the switch
            // compares case-insensitively.
            strLanguage = CultureInfo.CurrentUICulture.Name;

            // Simplified Chinese cultures (CN, SG) map to ZH-CHS, the traditional ones (TW, MO, HK) to
            // ZH-CHT, and every other culture, including the invariant culture with an empty name,
            // to EN.
            switch (strLanguage.ToUpper())
            {
                case "ZH-CHS":
                case "ZH-CN":
                case "ZH-SG":
                    strLanguage = "ZH-CHS";
                    break;
                case "ZH-CHT":
                case "ZH-TW":
                case "ZH-MO":
                case "ZH-HK":
                    strLanguage = "ZH-CHT";
                    break;
                default:
                    strLanguage = "EN";
                    break;
            }
            return strLanguage;
        }
        /// <summary>
        /// 3.3	GetText 獲取字串檔指定字串
        /// </summary>
        /// <param name="_appName">程式名稱</param>
        /// <param name="className">WinForm名</param>
        /// <param name="resType">RESX分類</param>
        /// <param name="resID">物件名稱</param>
        /// <returns></returns>
        public static string GetText(string _appName, string className, string resType, string resID)
        {
            // The language comes from Language\LanguageSet.xml under the application base; when
            // that yields null, the UI culture mapping (EN, ZH-CHS or ZH-CHT) decides.
            string xmlPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Language";
            string curLanguage;

            curLanguage = Language(xmlPath + @"\LanguageSet.xml");
            if (curLanguage == null)
                curLanguage = Language();

            // The string file is <base>\Language\<language>\<_languageFile>, e.g.
            // ...\Language\ZH-CHT\HDLanguage.hdres; since _languageFile is a writable static,
            // assigning it redirects every later lookup. A missing file returns an empty string.
            string strFilePath = System.AppDomain.CurrentDomain.BaseDirectory + @"\Language\" + curLanguage + "\\" + _languageFile;

            if (!File.Exists(strFilePath))
                return string.Empty;

            XmlDocument xmlDoc = new XmlDocument();
            XmlElement node = null;
            XmlElement Rnode = null;

            try
            {
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(strFilePath);
                // The root must be PELVOBEX-LANGUAGE and an APP element must carry the given Name;
                // each missing level returns an empty string instead of throwing.
                Rnode = (XmlElement)xmlDoc.SelectSingleNode("PELVOBEX-LANGUAGE");
                if (Rnode == null)
                    return string.Empty;

                node = (XmlElement)xmlDoc.SelectSingleNode("PELVOBEX-LANGUAGE/APP[@Name='" + _appName + "']");
                if (node == null)
                    return string.Empty;

                // resType "STRING", in any case, reads APP/StringResource/String[@ID=resID] and
                // ignores className; any other resType is used as an element name, e.g. "Label"
                // reads APP/Class[@Name=className]/Label/Control[@ID=resID].
                if (resType.ToUpper() == "STRING")
                    node = (XmlElement)xmlDoc.SelectSingleNode("PELVOBEX-LANGUAGE/APP[@Name='" + _appName + "']/StringResource/String[@ID='" + resID + "']");
                else
                    node = (XmlElement)xmlDoc.SelectSingleNode("PELVOBEX-LANGUAGE/APP[@Name='" + _appName + "']/Class[@Name='" + className + "']/" + resType + "/Control[@ID='" + resID + "']");

                if (node == null)
                    return string.Empty;

                // The text is the Value attribute; an entry without one gives an empty string,
                // exactly like a missing entry.
                return node.GetAttribute("Value");
            }
            catch (Exception ex)
            {
                // Load or XPath errors also end as an empty string, so a caller cannot tell a
                // failure from an empty text.
                return string.Empty;
            }

        }

        /// <summary>
        /// 應用程序所在目錄
        /// </summary>
        /// <returns></returns>
        public static String appPath()
        {
            return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="thetime"></param>
        /// <returns></returns>
        public static bool IsValidTime(string thetime)//24小時制
        {
            // Hour is 0 to 23, with or without a leading zero, followed by one or two groups of
            // ':' plus two digits from 00 to 59: "9:05" and "23:59:59" pass, "24:00", "9:5" and
            // "12" fail.
            Regex regexc = new Regex(@"^(20|21|22|23|[01]\d|\d)(([:][0-5]\d){1,2})$");
            return regexc.IsMatch(thetime);
        }
        public static bool isCheckTime(string strInput)
        {
            try
            {
                // Any text DateTime.Parse accepts under the current culture counts, dates
                // included; null or unparsable input throws inside and yields false.
                DateTime.Parse(strInput);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 驗證字串是否只有阿拉伯數字
        /// </summary>
        /// <param name="strInput"></param>
        /// <returns></returns>
        public static bool isCheckNum(string strInput)
        {
            // One or more digits, anchored; in .NET \d also matches non-ASCII Unicode decimal
            // digits, unlike the [0-9] of validateNum.
            string patten = "^\\d+$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }
        /// <summary> 
        /// 驗證字串是否只有阿拉伯數字符換16進位制
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool isCheckHex(string strInput)
        {
            // At least two hex characters in either case, with no even-length rule: "0F" and "ABC"
            // pass, "A" and "" fail.
            string patten = "^[A-Fa-f0-9][A-Fa-f0-9]+$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }

        /// <summary> 
        /// 驗證字串是否E-mail格式
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool icCheckEmail(string strInput)
        {
            string patten = @"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }

        /// <summary> 
        /// 驗證字串是否IP格式
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool isCheckIP(string strInput)
        {
            // Four dot-separated octets of 0 to 255, anchored at both ends.
            string patten = @"^(25[0-5]|2[0-4]\d|[0-1]\d{2}|[1-9]?\d)(\.(25[0-5]|2[0-4]\d|[0-1]\d{2}|[1-9]?\d)){3}$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }
        public static bool IsIpAddress(string address)
        {
            int _ipBlock = 0;
            int _loop = 0;
            for (int i = 0; i < address.Length; i++)
            {
                char c = address[i];
                if (c == '.')
                {
                    // A dot at the end or right before another dot fails at once, as in "1.2.3."
                    // or "1..2.3".
                    if (i + 1 >= address.Length || address[i + 1] == '.')
                        return false;
                    if (_ipBlock > 255)
                        return false;
                    else if (_loop == 0 && _ipBlock == 0)
                        return false;
                    _loop++;
                    _ipBlock = 0;
                }
                else if (c < '0' || c > '9')
                {
                    // Any character other than a digit or a dot, spaces included, fails.
                    return false;
                }
                // Digits append in base 10: '1', '9', '2' give 1, 19, then 19*10+2 = 192.
                if (c != '.')
                    _ipBlock = _ipBlock * 10 + c - '0';
            }
            // Exactly three dots are needed, so "1.2.3" fails; the last block, which no dot
            // follows, is range-checked here instead.
            if (_loop != 3)
                return false;
            if (_ipBlock > 255)
                return false;
            return true;
        }


        /// <summary> 
        /// 驗證字串是否只有一個阿拉伯數字
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool isCheck1Num(string strInput)
        {
            // Exactly one digit: "7" passes, "" and "12" fail.
            string patten = @"^\d{1,1}$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }

        /// <summary> 
        /// 驗證字串是否只有兩個阿拉伯數字
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool isCheck2Num(string strInput)
        {
            // One or two digits, not exactly two: "7" and "42" pass, "123" fails.
            string patten = @"^\d{1,2}$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }

        /// <summary> 
        /// 驗證字串是否只有三個阿拉伯數字
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool isCheck3Num(string strInput)
        {
            // One to three digits: "5", "42" and "255" pass, "1234" fails.
            string patten = @"^\d{1,3}$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }
        /// <summary> 
        /// 驗證字串是否只有四個阿拉伯數字
        /// </summary> 
        /// <param name="strInput"></param> 
        /// <returns></returns> 
        public static bool isCheck4Num(string strInput)
        {
            // One to four digits; an empty string fails.
            string patten = @"^\d{1,4}$";
            Regex regex = new Regex(patten);
            return regex.IsMatch(strInput);
        }
        /// <summary>
        /// 適用於C#帶'\0'收手機到的Byte[]資料
        /// </summary>
        /// <param name="bData"></param>
        /// <param name="haveSpace"></param>
        /// <param name="start"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string Bytes2HexStr(byte[] bData, bool haveSpace, int start, int length)
        {
            string returnStr = string.Empty;
            // Converts bytes start to start+length-1; an index past the array is caught silently,
            // returning the hex gathered up to that point.
            try
            {
                // Two upper-case hex digits per byte; with haveSpace each byte, the last included,
                // is followed by a space: {0x0A, 0xFF} gives "0A FF ", without it "0AFF".
                for (int i = start; i < start + length; i++)
                    if (haveSpace)
                        returnStr = returnStr + bData[i].ToString("X2") + " ";
                    else
                        returnStr += bData[i].ToString("X2");
            }
            catch (System.Exception ex) { }

            return returnStr;
        }
        /// <summary>
        /// 適用於C#帶'\0'收手機到的Byte[]資料
        /// </summary>
        /// <param name="bData"></param>
        /// <param name="haveSpace"></param>
        /// <returns></returns>
        public static string Bytes2HexStr(byte[] bData, bool haveSpace)
        {
            string returnStr = string.Empty;
            // Same output as the ranged overload over the whole array, but with no catch, so a
            // null array throws to the caller.
            for (int i = 0; i < bData.Length; i++)
                if (haveSpace)
                    returnStr = returnStr + bData[i].ToString("X2") + " ";
                else
                    returnStr += bData[i].ToString("X2");
            return returnStr;
        }
        /// <summary>
        /// 適用於C#帶'\0'收手機到的Byte[]資料
        /// </summary>
        /// <param name="bData"></param>
        /// <returns></returns>
        public static string Bytes2HexStr(byte[] bData)
        {
            string returnStr = string.Empty;
            for (int i = 0; i < bData.Length; i++)
            {
                returnStr += bData[i].ToString("X2");
                // Spaces go only between bytes: {0x0A, 0xFF} gives "0A FF" with no trailing space,
                // one byte gives "0A", and an empty array gives "".
                if (i < bData.Length - 1)
                    returnStr += " ";
            }
            return returnStr;
        }
        /// <summary>
        /// 轉換2進位制
        /// </summary>
        /// <param name="bData"></param>
        /// <returns></returns>
        public static string Bytes2BinStr(byte[] bData)
        {
            string strData = string.Empty;

            // Bytes are joined as hex text first, e.g. {0x01, 0x02} becomes "0102".
            Array.ForEach(bData, b => strData += b.ToString("X2"));
            // The hex text is read as one 32-bit int and printed in base 2 without leading zeros:
            // "0102" is 258, giving "100000010". Five or more bytes exceed what Convert.ToInt32
            // accepts, and it throws.
            strData = Convert.ToString(Convert.ToInt32(strData, 16), 2);

            return strData;
        }
        /// <summary>
        /// 指定存放長度置0
        /// </summary>
        /// <param name="myArray"></param>
        /// <param name="mySize"></param>
        /// <param name="myUnit"></param>
        public static void FillMemory(byte[] myArray, int mySize, byte myUnit)
        {
            // Writes myUnit into indexes 0 to mySize-1; a mySize beyond the array throws
            // IndexOutOfRangeException after the earlier bytes were already written.
            for (int i = 0; i < mySize; i++)
            {
                myArray[i] = myUnit;
            }
        }
        /// <summary>
        /// 指定存放長度置0
        /// </summary>
        /// <param name="myArray"></param>
        /// <param name="inx"></param>
        /// <param name="mySize"></param>
        /// <param name="myUnit"></param>
        public static void FillMemory(byte[] myArray, int inx, int mySize, byte myUnit)
        {
            // Same from offset inx: FillMemory(a, 2, 3, 0) sets a[2], a[3] and a[4] to 0.
            for (int i = 0; i < mySize; i++)
            {
                myArray[inx + i] = myUnit;
            }
        }
        /// <summary>
        /// HEX固定長度的字串轉成Byte[]
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] HexStrToBytes(string hexString)
        {
            // Two characters per byte, either case; an odd last character is dropped, so "0A1"
            // gives {0x0A}, and a non-hex pair makes Convert.ToByte throw.
            byte[] returnBytes = new byte[hexString.Length / 2];

            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }
        /// <summary>
        /// 檢查為數字
        /// </summary>
        /// <param name="P_str_num"></param>
        /// <returns></returns>
        public static bool validateNum(string P_str_num)
        {
            // Zero or more ASCII digits, so an empty string also returns true.
            return (Regex.IsMatch(P_str_num, "^[0-9]*$"));
        }
        /// <summary>
        /// 電話號碼的函數(包括驗證國內國外電話) 
        /// </summary>
        /// <param name="P_str_phone"></param>
        /// <returns></returns>
        public static bool validatePhone(string P_str_phone)
        {
            // Unanchored: the digits-hyphen-digits pattern may appear anywhere, so "Tel
            // 021-12345678 ext 5" passes, and extra digits around it are not rejected.
            return (Regex.IsMatch(P_str_phone, @"\d{3,4}-\d{7,8}"));
        }

        /// <summary>
        /// 傳真號碼驗證 
        /// </summary>
        /// <param name="P_Str_fax"></param>
        /// <returns></returns>
        public static bool validateFax(string P_str_fax)
        {
            // Also unanchored; the text must contain the literal "86-", two or three digits, a
            // hyphen and seven or eight digits.
            return (Regex.IsMatch(P_str_fax, @"86-\d{2,3}-\d{7,8}"));
        }
        /// <summary>
        /// 郵政編碼號碼的驗證
        /// </summary>
        /// <param name="P_str_postcode"></param>
        /// <returns></returns>
        public static bool validatePostCode(string P_str_postcode)
        {
            // Six digits in a row anywhere in the text, so "1234567" and "ab123456" also pass.
            return (Regex.IsMatch(P_str_postcode, @"\d{6}"));
        }
        /// <summary>
        /// Email地址的驗證
        /// </summary>
        /// <param name="P_str_email"></param>
        /// <returns></returns>
        public static bool validateEmail(string P_str_email)
        {
            // Unanchored, so an address embedded in longer text passes; the part after '@' needs
            // at least one dot.
            return (Regex.IsMatch(P_str_email, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"));
        }
        /// <summary>
        /// 網址的驗證 http://XXX.com(不支持www開頭的網址)
        /// </summary>
        /// <param name="P_str_naddress"></param>
        /// <returns></returns>
        public static bool validateNAddress(string P_str_naddress)
        {
            return (Regex.IsMatch(P_str_naddress, @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?"));
        }
        /// <summary>
        /// BCD轉換至十進制
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static int BCD2DEC(int x)
        {
            // Low byte only: tens from the high nibble, units from the low one, so 0x45 (69) gives
            // 4*10+5 = 45; a nibble above 9 still counts at face value, so 0x1A gives 20.
            return ((x & 0xf0) >> 4) * 10 + (x & 0x0f);
        }
        /// <summary>
        /// 十進制to
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static int DEC2BCD(int x)
        {
            // Tens go to the high nibble, units to the low one: 45 gives 4<<4 | 5 = 0x45 (69). The
            // result fits one BCD byte only for 0 to 99.
            return (x / 10 << 4 | x % 10);
        }
        /// <summary>
        /// 將一個二進位制轉換成十進位制數字
        /// </summary>
        /// <param name="binVal">二進位制數字</param>
        /// <returns>int</returns>
        public static int Bin2Dec(int binVal)
        {
            // Reads the value's hex digits as decimal: 0x12 (18) gives "12" and returns 12,
            // undoing DEC2BCD for 0 to 99. A hex letter in the value, as in 0x1A, makes
            // Convert.ToInt32 throw FormatException.
            string hexVal = Convert.ToString(binVal, 16);
            return Convert.ToInt32(hexVal);
        }

        /// <summary>
        /// 十進位制數值轉換為指定長度字串(不足部分補0)
        /// </summary>
        /// <param name="binVal">數值</param>
        /// <param name="len">字串長度</param>
        /// <returns>數值</returns>
        public static string Bin2Dec(int binVal, int len)
        {
            // Same hex-digits-as-decimal step, then zero padded to len digits, or 2 when len ≤ 0:
            // (0x07, 0) gives "07", (0x123, 4) gives "0123". A result above 32767 overflows Int16
            // and throws.
            return Convert.ToInt16(Convert.ToString(binVal, 16)).ToString("D" + (len > 0 ? len : 2));

        }
        /// <summary>
        /// 使用記事本打開一個文字文件 
        /// </summary>
        /// <param name="filename"></param>
        public static void OpenNotepad(string filename)
        {
            // Starts the program and returns without waiting; the file name becomes the raw
            // argument string.
            Process p = new Process();
            p.EnableRaisingEvents = false;
            p.StartInfo.FileName = "Notepad";
            p.StartInfo.Arguments = filename;
            p.Start();
        }
        /// <summary>
        /// 子控件字型大小設置
        /// </summary>
        /// <param name="aControl"></param>
        /// <param name="fontsize"></param>
        public static void SetFontSize(Control aControl, int fontsize)
        {

            // Only direct children change; controls nested in panels or group boxes keep their
            // fonts. Each child gets the system default family at fontsize in its own unit,
            // keeping its style and character set.
            foreach (Control ctrl in aControl.Controls)
            {
                ctrl.Font = new Font(SystemFonts.DefaultFont.FontFamily.Name, fontsize, ctrl.Font.Style, ctrl.Font.Unit, ctrl.Font.GdiCharSet, ctrl.Font.GdiVerticalFont);
            }
        }
        /// <summary>
        /// 禁止放餓System Menu 關閉X button
        /// </summary>
        /// <param name="handle"></param>
        public static void DisableMenuItem(int handle)
        {
            // MF_BYPOSITION makes RemoveMenu read its second argument as a zero-based position, so
            // menucount - 1 is the last item; calling again removes whatever item is then last.
            const int MF_BYPOSITION = 0x00000400;
            const int MF_DISABLED = 0x00000002;
            int menu, menucount;

            //获取菜单句柄 
            menu = GetSystemMenu(handle, 0);
            //获取系统菜单默认项数 
            menucount = GetMenuItemCount(menu);
            //禁用最后一项“关闭” 
            RemoveMenu(menu, menucount - 1, MF_BYPOSITION | MF_DISABLED);
        }

        [DllImport("user32.dll")]
        private static extern int GetSystemMenu(int hwnd, int revert);

        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(int menu);

        [DllImport("user32.dll")]
        private static extern int RemoveMenu(int menu, int position, int flags);
        /// <summary>
        /// 將4-byte的bytearray轉換為整數
        /// </summary>
        /// <param name="buffer">來源</param>
        /// <param name="start">起始位置</param>
        /// <param name="length">長度</param>
        /// <returns>整數</returns>
        public static int ByteArrayToInt(byte[] buffer, int start, int length)
        {
            int num = 0;
            for (int i = 0; i < length; i++)
            {
                // Little-endian: byte i is shifted left by 8*i, so {0x78, 0x56, 0x34, 0x12} with
                // start 0 and length 4 gives 0x12345678; a fourth byte of 0x80 or more makes the
                // result negative.
                num += buffer[start + i] << (8 * i);
            }
            return num;
        }

        /// <summary>
        /// 將bytearray轉換為String
        /// </summary>
        /// <param name="buffer">來源</param>
        /// <returns>結果</returns>
        public static string ByteArrayToString(byte[] buffer)//ENSCD下載時發生串口中斷，沒有帶完整的end '\0'
        {
            string tempString = "";
            for (int i = 0; i < buffer.Length; i++)
            {
                // Each byte becomes the char with the same code, 0 to 255.
                tempString += Convert.ToChar(buffer[i]);
                // The zero byte is appended before the loop stops, so {0x41, 0x42, 0x00, 0x43}
                // gives "AB\0" with the terminator kept; with no zero the whole buffer is
                // returned.
                if (buffer[i] == 0) return tempString;
            }
            return tempString;
        }
        /// <summary>
        /// 將bytearray轉換為String
        /// </summary>
        /// <param name="buffer">來源</param>
        /// <returns>結果</returns>
        public static string ByteArrayToString(byte[] buffer, int length)
        {
            string tempString = "";
            // Exactly length bytes from index 0, zero bytes included, with no terminator handling.
            for (int i = 0; i < length; i++)
            {
                tempString += Convert.ToChar(buffer[i]);
            }
            return tempString;
        }
        /// <summary>
        /// 將bytearray轉換為String
        /// </summary>
        /// <param name="buffer">來源</param>
        /// <returns>結果</returns>
        public static string ByteArrayToString(byte[] buffer, int start, int length)
        {
            string tempString = "";
            // Bytes start to start+length-1, with the same byte-to-char mapping and no terminator
            // handling.
            for (int i = start; i < start + length; i++)
            {
                tempString += Convert.ToChar(buffer[i]);
            }
            return tempString;
        }
        /// <summary>
        /// 將字串轉換為byteArray
        /// </summary>
        /// <param name="inString">來源</param>
        /// <returns>結果</returns>
        public static byte[] StringToByteArray(string inString)
        {
            // ASCII only; characters above 0x7F become '?'.
            return System.Text.Encoding.ASCII.GetBytes(inString);
        }
        /// <summary>
        /// 將字串轉換為指定長度byteArray
        /// </summary>
        /// <param name="inString">來源</param>
        /// <param name="arrayLength"></param>
        /// <returns>結果</returns>
        public static byte[] StringToByteArray(string inString, int arrayLength)
        {
            int iLen = 0;
            // Returns exactly arrayLength bytes: the text in the system default code page, cut to
            // arrayLength and padded with 0xFF. ("AB", 4) gives {0x41, 0x42, 0xFF, 0xFF};
            // ("ABCDEF", 4) gives {0x41, 0x42, 0x43, 0x44}.
            byte[] returnBytes = new byte[arrayLength];

            System.Array.Clear(returnBytes, 0, returnBytes.Length);
            iLen = System.Text.Encoding.Default.GetBytes(inString).Length;
            if (iLen > arrayLength) iLen = arrayLength;
            // The 0xFF fill comes before the copy, so only bytes past the encoded text keep it.
            FillMemory(returnBytes, returnBytes.Length, 0xff);
            Array.ConstrainedCopy(System.Text.Encoding.Default.GetBytes(inString), 0, returnBytes, 0, iLen);
            return returnBytes;
        }

        /// <summary>
        /// 判斷String,從指定位置起出現的次數
        /// </summary>
        /// <param name="SubStr"></param>
        /// <param name="MyString"></param>
        /// <returns></returns>
        public static int Pos(String SubStr, String MyString)
        {
            Regex regex;

            // SubStr is a regular expression, not literal text, matched case-insensitively without
            // overlap: Pos("a", "Banana") is 3 and Pos(".", "ab") is 2; invalid pattern syntax
            // throws ArgumentException.
            regex = new Regex(SubStr, RegexOptions.IgnoreCase);
            return regex.Matches(MyString).Count;
        }
        private static Object FindControlByName(System.Windows.Forms.Control.ControlCollection ctrls, string ControlName)
        {
            object objRelatedControl = null;
            foreach (System.Windows.Forms.Control ctrlTemp in ctrls)//遍歷窗體技控件
            {
                // Only UserControl instances can match, by name in any case; every other control,
                // and a UserControl with a different name, is searched into depth-first, and the
                // first hit ends the search, else null.
                if ((ctrlTemp is UserControl) && ctrlTemp.Name.ToUpper() == ControlName.ToUpper())//如控件類型為UserControl則判斷該控件名稱是否為用戶需要查找的控件
                {
                    objRelatedControl = ctrlTemp;
                    break;
                }
                else
                {
                    objRelatedControl = FindControlByName(ctrlTemp.Controls, ControlName);
                    if (objRelatedControl != null) break;
                }
            }
            return objRelatedControl;

        }
        /// <summary>
        /// 遍歷form的所有控件。
        /// </summary>
        /// <param name="ctrls"></param>
        /// <param name="ControlName"></param>
        /// <param name="obj"></param>
        public static void MyFindControl(System.Windows.Forms.Control.ControlCollection ctrls, string ControlName, ref Object obj)
        {
            obj = FindControlByName(ctrls, ControlName);
        }
        /// <summary>
        /// 將系統event log 更改為HD系統
        /// </summary>
        /// <param name="type">1:information 2:warning 3:error</param>
        /// <param name="source">程序</param>
        /// <param name="content">訊息內容</param>
        public static void WriteEvenLog(string type, string source, string content)
        {
            //本系統使用的EVENT LOG
            try
            {
                //* 取得目前日期
                string sDate = System.DateTime.Now.ToLongDateString();
                //* 設定可以寫入的目錄
                string FilePath = System.Windows.Forms.Application.StartupPath + "\\Logs";
                // Folder creation sits inside the try, so its failure is swallowed like every
                // other error here and nothing is logged.
                if (!System.IO.Directory.Exists(FilePath))
                    System.IO.Directory.CreateDirectory(FilePath);

                //* 設定這個記錄檔的完整路徑
                string MyFile = FilePath + "\\" + type + sDate + ".log";
                // MyFile above is type followed by the current culture's long date text plus
                // ".log", so one type on one day shares a file; each call appends one line
                // "[source] <now> content".
                System.IO.FileStream FS;
                System.IO.StreamWriter SW;
                //* 開啟記錄檔
                if (System.IO.File.Exists(MyFile))
                {
                    FS = new System.IO.FileStream(MyFile, System.IO.FileMode.Append);
                }
                else
                {
                    FS = new System.IO.FileStream(MyFile, System.IO.FileMode.CreateNew);
                }
                SW = new System.IO.StreamWriter(FS);

                //* 開始寫入
                SW.WriteLine("[" + source + "] " + System.DateTime.Now.ToString() + "  " + content);
                //* 關閉串流
                SW.Flush();
                SW.Close();
                FS.Close();
            }
            catch (System.Exception ex)
            {
            }
        }
        public static void AppendLog(string content)
        {
            // Daily file Logs\yyyyMMdd.log under the startup folder; the folder is created outside
            // the try, so an error there reaches the caller while write errors are swallowed.
            string path = System.Windows.Forms.Application.StartupPath + "\\Logs";

            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            string file = path + "\\" + System.DateTime.Now.ToString("yyyyMMdd") + ".log";

            try
            {
                // Append creates the file when missing, FileShare.Read lets others read it
                // meanwhile, and disposing the writer closes the stream too.
                FileStream fs = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.Read);
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    // The line format is "yyyy/MM/dd HH:mm:ss,content"; '/' and ':' follow the
                    // culture's date and time separators.
                    sw.WriteLine(string.Format("{0},{1}", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), content));
                }
            }
            catch (Exception ex)
            {
            }
        }

        public static List<string> getallrecdata(string inPath, string infilename, string infileExt)
        {
            List<string> logFileList = new List<string>();

            string folderFullPath = inPath;
            // The search pattern is infilename*.infileExt, e.g. ("rec", "txt") gives "rec*.txt".
            string fileName = infilename + "*." + infileExt;

            DirectoryInfo theFolder = new DirectoryInfo(folderFullPath);
            // 取得本文件夾下的所有文件夾名稱
            DirectoryInfo[] dirInfo = theFolder.GetDirectories(fileName, SearchOption.AllDirectories);

            // 取得夾下所有文件名稱
            FileInfo[] fileInfo = theFolder.GetFiles(fileName, SearchOption.AllDirectories);

            // Files come from inPath and all its subfolders, returned as full paths; a missing
            // inPath makes the search throw to the caller.
            foreach (FileInfo NextFile in fileInfo)  //遍歷文件
            {
                logFileList.Add(NextFile.FullName);
            }
            return logFileList;
        }
        public static List<string> loadformfile(string inFilename)
        {
            List<string> logFileList = new List<string>();
            // A missing file gives an empty list rather than an error.
            if (File.Exists(inFilename))
            {
                // Open the file to read from.
                using (StreamReader sr = new StreamReader(inFilename, Encoding.Default))
                {
                    // Lines are read in the system default code page until Peek reports the end of
                    // the stream.
                    while (sr.Peek() >= 0)
                    {
                        logFileList.Add(sr.ReadLine());
                    }
                }
            }
            return logFileList;
        }
        /// <summary>
        /// Appends the lines to share\recdata\AUTHRETURN\&lt;yyyyMMdd&gt;\&lt;name&gt;&lt;ext&gt;
        /// under the application folder; an empty list writes nothing and creates no folder.
        /// Returns false when the file cannot be written.
        /// </summary>
        public static bool savetofile(string inFilename, string inExtName, List<string> rtnList)
        {
            if (rtnList.Count == 0) return true;

            // The day folder is dated at call time, so calls on either side of midnight write to
            // different folders.
            string RecFolder = Application.StartupPath + "\\share\\recdata\\AUTHRETURN\\" + System.DateTime.Now.ToString("yyyyMMdd") + "\\";
            //* 若處無此資料夾, 則自動產生
            if (!Directory.Exists(RecFolder))
                Directory.CreateDirectory(RecFolder);

            string file = RecFolder + inFilename + inExtName;//路徑檔名
            return SaveFileToPath(file, rtnList);
        }
        /// <summary>
        /// Appends one line to
        /// &lt;inPath&gt;\share\stopwatch\&lt;yyyyMMdd&gt;\&lt;name&gt;&lt;ext&gt;, creating the
        /// day folder on first use. Returns false when the file cannot be written.
        /// </summary>
        public static bool savetopathfile(string inPath, string inFilename, string inExtName, string rtnList)
        {
            // e.g. inPath "D:\data" gives "D:\data\share\stopwatch\<yyyyMMdd>\"; folder creation
            // is outside the try, so its errors reach the caller rather than becoming false.
            string RecFolder = inPath + "\\share\\stopwatch\\" + System.DateTime.Now.ToString("yyyyMMdd") + "\\";
            //* 若處無此資料夾, 則自動產生
            if (!Directory.Exists(RecFolder))
                Directory.CreateDirectory(RecFolder);

            string file = RecFolder + inFilename + inExtName;//路徑檔名
            try
            {
                FileStream fs = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.Read);
                StreamWriter sw = new StreamWriter(fs);

                try
                {
                    // The string is written as a single line; a failed write closes both streams
                    // and returns false.
                    sw.WriteLine(rtnList);
                }
                catch (Exception ex)
                {
                    sw.Close();
                    fs.Close();
                    return false;
                }

                sw.Close();
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public static string KBParse(string[] inkbstr, string inRtnType)
        {
            string rtnStr = "";
            // inkbstr needs at least ten elements, since [9] is read before the connection type is
            // checked; by default the address is [1] and the port [9].
            string rIP = inkbstr[1];
            string rPt = inkbstr[9];
            string rMa = inkbstr[3];
            string rMnkey = inkbstr[5];
            // TrimEnd with an empty char array trims trailing white space.
            string rReader = inkbstr[6].TrimEnd(new char[] {});
            string rLNKey = inkbstr[7];

            // An empty [3] defaults to "1".
            if (rMa == "") rMa = "1";

            // For a "comport" entry, in any case, the port becomes "COM" + [8] and the address
            // comes from [2] instead: [8] "3" gives "COM3".
            if (inkbstr[0].ToLower() == "comport")
            {
                rPt = "COM" + inkbstr[8];
                rIP = inkbstr[2];
            }

            // Pieces are joined with '@': LOOP gives port@address, DEVICE gives [3]@[6]@[5]@[7],
            // URD gives port@address@[3]; any other type returns an empty string.
            switch (inRtnType)
            {
                case "LOOP":
                    rtnStr = rPt + "@" + rIP;
                    break;
                case "DEVICE":
                    rtnStr = rMa + "@" + rReader + "@" + rMnkey + "@" + rLNKey;
                    break;
                case "URD":
                    rtnStr = rPt + "@" + rIP + "@" + rMa;
                    break;
            }
            return rtnStr;
        }
        /// <summary>
        /// 呼叫7za 處理壓縮檔及刪除來源檔名,將剩下的空目錄及檔名刪除
        /// </summary>
        /// <param name="s7ZPath"></param>
        /// <param name="zipfileFolder"></param>
        /// <param name="zipfilename"></param>
        /// <returns></returns>
        public static bool call7za(string s7ZPath, string zipfileFolder, string zipfileExt, string zipfilename)
        {
            bool rtnVar = false;
            try
            {
                Process p1 = new Process();
                p1.StartInfo.FileName = s7ZPath;
                // The arguments are a -tzip "<zip>" "<folder>*.<ext>"; the folder is concatenated
                // directly, so it needs a trailing separator: "C:\tmp\" with "log" selects
                // "C:\tmp\*.log".
                p1.StartInfo.Arguments = "a -tzip \"" + zipfilename + "\" \"" + zipfileFolder + "*." + zipfileExt + "\"";
                p1.Start();
                // Blocks until the archiver exits; the deletion below follows whatever its exit
                // code.
                p1.WaitForExit();

                if (Directory.Exists(zipfileFolder))
                {
                    // Deletes the whole source folder, subfolders and files of any extension
                    // included, not only the archived ones.
                    Directory.Delete(zipfileFolder, true);
                }
                // True means only that no exception occurred; any exception leaves false.
                rtnVar = true;
            }
            catch (System.Exception ex)
            {
            }
            return rtnVar;

        }
        /// <summary>
        /// 將儲存logfile 的Byte[]直接存到Hard Disk
        /// </summary>
        /// <param name="inBuffer">buffer</param>
        /// <param name="inFilename">path+filename</param>
        /// <returns>int</returns>
        public static int byteswritetolog(byte[] inBuffer, string inFilename)
        {
            // Return codes: -1 for a null buffer, -2 for a null or empty file name, 0 after
            // writing.
            if (inBuffer == null) return -1;
            if (string.IsNullOrEmpty(inFilename)) return -2;
            // FileMode.Create replaces any existing file; I/O errors are not caught and reach the
            // caller.
            FileStream file = new FileStream(inFilename, FileMode.Create, FileAccess.Write, FileShare.None);
            file.Write(inBuffer, 0, inBuffer.Length);
            file.Close();
            return 0;
        }
        public static void calldiff(string deviceID, string newfilename)
        {
            string appBaseDir = System.AppDomain.CurrentDomain.BaseDirectory;
            // The previous snapshot name replaces every "AuthFile" in the path with
            // "AuthFileLast", e.g. ...\AuthFile_01.txt becomes ...\AuthFileLast_01.txt.
            string lastAuthFile = newfilename.Replace("AuthFile", "AuthFileLast");
            // The batch and result files go to Share\AuthFileDiff under the base directory, which
            // must already exist for the FileStream below.
            string oldPat = appBaseDir + "\\Share\\AuthFileDiff\\";
            if (!File.Exists(newfilename))
                return;
            if (File.Exists(lastAuthFile))
            {
                // The batch, keyed by deviceID as <deviceID>goDiff.bat, changes to that folder,
                // deletes the old <deviceID>difresult.txt and runs the comparison of last against
                // new into it.
                StreamWriter sw = new StreamWriter(new FileStream(oldPat + deviceID + "goDiff.bat", FileMode.Create), Encoding.Default);
                //切換到AuthFileDiff路徑
                sw.WriteLine("");
                sw.WriteLine("cd " + oldPat);
                sw.WriteLine("del \"" + oldPat + deviceID + "difresult.txt\"");
                sw.WriteLine("windiff \"" + lastAuthFile + "\" \"" + newfilename + "\" -fx \"" + oldPat + deviceID + "difresult.txt\"");
                sw.Close();

                ProcessStartInfo startInfo = new ProcessStartInfo(oldPat + deviceID + "goDiff.bat");
                Process p = new Process();
                startInfo.WindowStyle = ProcessWindowStyle.Hidden; // 隱藏
                p.StartInfo = startInfo;
                // Runs hidden and waits for the batch to finish; this overload does not read the
                // result file.
                p.Start();
                p.WaitForExit();
            }
        }
        /// <summary>
        /// 產生輔助batch檔呼叫windiff產生diff結果，轉成檔案
        /// </summary>
        /// <param name="oldPat"></param>
        /// <param name="oldfilename"></param>
        /// <param name="newfilename"></param>
        /// <param name="DiffDelCard"></param>
        /// <param name="DiffAddCard"></param>
        /// <returns></returns>
        public static void calldiff(string deviceID, string oldPat, string oldfilename, string newfilename, List<string> DiffDelCard, List<string> DiffAddCard)
        {
            // oldPat is concatenated directly with file names, so it must end with a separator;
            // results go to <oldPat><deviceID>difresult.txt.
            string diffFile = oldPat + deviceID + "difresult.txt";

            // Same batch as the two-argument overload, but comparing oldfilename against
            // newfilename inside oldPat.
            StreamWriter sw = new StreamWriter(new FileStream(oldPat + deviceID + "goDiff.bat", FileMode.Create), Encoding.Default);
            //切換到oldPat路徑
            sw.WriteLine("");
            sw.WriteLine("cd " + oldPat);
            sw.WriteLine("del \"" + oldPat + deviceID + "difresult.txt\"");
            sw.WriteLine("windiff \"" + oldfilename + "\" \"" + newfilename + "\" -fx \"" + oldPat + deviceID + "difresult.txt\"");
            sw.Close();

            ProcessStartInfo startInfo = new ProcessStartInfo(oldPat + deviceID + "goDiff.bat");
            Process p = new Process();
            startInfo.WindowStyle = ProcessWindowStyle.Hidden; // 隱藏
            p.StartInfo = startInfo;
            p.Start();
            p.WaitForExit();

            // Parsed only when the batch produced a result file; otherwise both lists stay as they
            // were.
            if (File.Exists(diffFile))
            {
                string buffer = "";
                StreamReader sr = new StreamReader(diffFile, Encoding.Default);
                try
                {
                    while (!sr.EndOfStream)
                    {
                        buffer = sr.ReadLine();
                        // Lines containing "!>" go to DiffAddCard and lines containing "<!" to
                        // DiffDelCard, each with its first four characters dropped; a line with
                        // both markers lands in both. The lists are appended to, never cleared.
                        if (buffer.IndexOf("!>") >= 0)//add
                        {
                            DiffAddCard.Add(buffer.Substring(4, buffer.Length - 4));
                        }
                        if (buffer.IndexOf("<!") >= 0)//del
                        {
                            DiffDelCard.Add(buffer.Substring(4, buffer.Length - 4));
                        }
                    }
                }
                finally
                {
                    sr.Close();
                }
            }
        }
        /// <summary>
        /// controls值存檔
        /// </summary>
        /// <param name="inControls"></param>
        /// <param name="inFormName"></param>
        public static void ControlsValueSave(Control.ControlCollection inControls, string inFormName)
        {
            if (inControls == null) return;
            // Keys are "<form>_<control name>", e.g. form "frmMain" and control "txtIP" give
            // "frmMain_txtIP"; same-named controls in different containers share one key.
            XmlINI xmlini = new XmlINI();
            foreach (Control i in inControls)
            {
                // Types are compared by exact full name, so subclasses of these controls and
                // containers such as Panel are neither saved nor searched into.
                if (i.GetType().ToString() == "System.Windows.Forms.TabControl")
                {
                    foreach (TabPage tp in ((TabControl)i).TabPages)
                    {
                        ControlsValueSave(tp.Controls, inFormName);
                    }
                }
                if (i.GetType().ToString() == "System.Windows.Forms.TableLayoutPanel")
                {
                    ControlsValueSave(((TableLayoutPanel)i).Controls, inFormName);
                }
                if (i.GetType().ToString() == "System.Windows.Forms.GroupBox")
                {
                    ControlsValueSave(((GroupBox)i).Controls, inFormName);
                }
                // TextBox saves its text, CheckBox and RadioButton "1" or "0", ComboBox its
                // SelectedIndex, which is -1 when nothing is selected.
                if (i.GetType().ToString() == "System.Windows.Forms.TextBox")
                {
                    xmlini.SaveKey(inFormName + "_" + i.Name, i.Text);
                    continue;
                }
                if (i.GetType().ToString() == "System.Windows.Forms.CheckBox")
                {
                    xmlini.SaveKey(inFormName + "_" + i.Name, (((CheckBox)i).Checked ? "1" : "0"));
                    continue;
                }
                if (i.GetType().ToString() == "System.Windows.Forms.RadioButton")
                {
                    xmlini.SaveKey(inFormName + "_" + i.Name, (((RadioButton)i).Checked ? "1" : "0"));
                    continue;
                }
                if (i.GetType().ToString() == "System.Windows.Forms.ComboBox")
                {
                    xmlini.SaveKey(inFormName + "_" + i.Name, ((ComboBox)i).SelectedIndex.ToString());
                    continue;
                }
            }
            xmlini = null;
        }
        /// <summary>
        /// controls值讀檔
        /// </summary>
        /// <param name="inControls"></param>
        /// <param name="inFormName"></param>
        public static void ControlsValueLoad(Control.ControlCollection inControls, string inFormName)
        {
            if (inControls == null) return;
            // Mirrors ControlsValueSave, passing "" for text, "0" for check state and "-1" for the
            // combo index as GetKey defaults.
            XmlINI xmlini = new XmlINI();
            foreach (Control i in inControls)
            {
                if (i.GetType().ToString() == "System.Windows.Forms.TabControl")
                {
                    foreach (TabPage tp in ((TabControl)i).TabPages)
                    {
                        ControlsValueLoad(tp.Controls, inFormName);
                    }
                }
                if (i.GetType().ToString() == "System.Windows.Forms.TableLayoutPanel")
                {
                    ControlsValueLoad(((TableLayoutPanel)i).Controls, inFormName);
                }
                if (i.GetType().ToString() == "System.Windows.Forms.GroupBox")
                {
                    ControlsValueLoad(((GroupBox)i).Controls, inFormName);
                }
                if (i.GetType().ToString() == "System.Windows.Forms.TextBox")
                {
                    i.Text = xmlini.GetKey(inFormName + "_" + i.Name, "");
                    continue;
                }
                if (i.GetType().ToString() == "System.Windows.Forms.CheckBox")
                {
                    ((CheckBox)i).Checked = xmlini.GetKey(inFormName + "_" + i.Name, "0") == "1";
                    continue;
                }
                if (i.GetType().ToString() == "System.Windows.Forms.RadioButton")
                {
                    ((RadioButton)i).Checked = xmlini.GetKey(inFormName + "_" + i.Name, "0") == "1";
                    continue;
                }
                // A stored index outside the combo's item range makes SelectedIndex throw
                // ArgumentOutOfRangeException, and non-numeric text makes Convert.ToInt32 throw;
                // both reach the caller.
                if (i.GetType().ToString() == "System.Windows.Forms.ComboBox")
                {
                    ((ComboBox)i).SelectedIndex = Convert.ToInt32(xmlini.GetKey(inFormName + "_" + i.Name, "-1"));
                    continue;
                }
            }
            xmlini = null;
        }
        /// <summary>
        /// Appends the lines to the given full path; an empty list leaves the file untouched.
        /// Returns false when the file cannot be written.
        /// </summary>
        public static bool SaveFileToPath(string inPathFilename, List<string> rtnList)
        {
            if (rtnList.Count == 0) return true;
            // The folder must already exist; opening a file in a missing folder throws, which
            // becomes false.
            string file = inPathFilename; //路徑檔名
            try
            {
                FileStream fs = new FileStream(file, FileMode.Append, FileAccess.Write, FileShare.Read);
                StreamWriter sw = new StreamWriter(fs);

                foreach (string s in rtnList)
                {
                    try
                    {
                        // Lines are written in list order; a failed line closes both streams and
                        // returns false, keeping the lines already written.
                        sw.WriteLine(s);
                    }
                    catch (Exception ex)
                    {
                        sw.Close();
                        fs.Close();
                        return false;
                    }
                }

                sw.Close();
                fs.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public static void OpenFile(string filePath)
        {
            // Hands the path to the shell, which opens it with its associated program; a missing
            // file throws to the caller.
            Process.Start(filePath);
        }
        /// <summary>
        /// MyTimer Delay
        /// </summary>
        /// <param name="DT"></param>
        public static void TimeDelay(int DT)
        {
            // Busy-waits DT milliseconds on the calling thread while pumping messages, so the UI
            // stays responsive and other event handlers can run during the wait; DT ≤ 0 returns at
            // once.
            int tdStartTime = Environment.TickCount;
            while (true)
            {
                // Int subtraction keeps the elapsed time correct across the TickCount wrap.
                if (Environment.TickCount - tdStartTime >= DT) break;
                Application.DoEvents();
            }
        }
    }
}
