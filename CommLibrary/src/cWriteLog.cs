/*
 * Appends text lines to log files. The first WriteLog builds a daily file in the application's LOG
 * folder, creating the folder when needed and optionally adding a timestamp; the second appends to
 * a file the caller names. Both take the instance's objlog lock, so only calls on the same
 * instance are serialized, and every error is swallowed.
 */
using System;


using System.Text;
using System.IO;

namespace CommLibrary
{
    public class cWriteLog
    {
        private object objlog = new object();

        /// <summary>
        /// 將錯誤訊息log寫入文字檔
        /// 寫入之log檔名：LYYYYmmdd.Log
        /// 多執行緒，lock objlog
        /// </summary>
        /// <param name="text"></param>
        /// <param name="bTimeStamp"></param>
        public void WriteLog(string text,  bool bTimeStamp)
        {
            string file = "";
            try
            {
                lock (objlog)
                {
                    // The date is taken on each call, so the first line after midnight starts the
                    // next day's file.
                    file = string.Format("{0}LOG\\L{1}.Log", AppDomain.CurrentDomain.BaseDirectory, DateTime.Now.ToString("yyyyMMdd"));
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "LOG\\"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "LOG\\");
                }
            }
            catch
            {
            }
            string content = "";

            if (bTimeStamp)
            {
                // A stamped line reads yyyy/MM/dd HH:mm:ss-->text.
                content = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "-->" + text;
            }
            else
            {
                content = text;
            }
            try
            {
                // If building the path failed, file is still empty, the StreamWriter throws and
                // the line is dropped without notice.
                lock (objlog)
                {
                    // Write and close.
                    using (TextWriter tw = new StreamWriter(file, true))
                    {
                        tw.WriteLine(content);
                    }
                }
                    
                
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// Comm機台log寫入來源機台名稱\檔名，並取代寫入時間
        /// 不完全串log用
        /// </summary>
        /// <param name="sFilename"></param>
        /// <param name="text"></param>
        public void WriteLog(string sFilename, string text)
        {
            try
            {
                lock (objlog)
                {
                    // Each text gets exactly one line break; a relative sFilename resolves against
                    // the current directory.
                    string strLine = text + Environment.NewLine;
                    if (!File.Exists(sFilename))
                    {
                        File.WriteAllText(sFilename, strLine, Encoding.Default);
                    }
                    else
                    {
                        File.AppendAllText(sFilename, strLine, Encoding.Default);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
