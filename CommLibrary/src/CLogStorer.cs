/*
 * Buffers log lines in memory and appends them in blocks to a text file, and also echoes some
 * levels to the console and raises OnInsert. One shared instance comes from GetInstance. Each
 * level method drops null or empty text and adds a level tag. AddMessage then puts the time of day
 * in front and adds the line to mSList under mJobLock. Save2File empties that list into one block
 * with a header. It runs from the Elapsed timer override, from WriteToFileNow and from Terminate,
 * which the finalizer calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CommLibrary
{
    /// <summary>
    /// Handlers get the level and the caller's message text, without the time and level tag that go
    /// into the file.
    /// </summary>
    public delegate void InsertMessage(LogType inLogType, string inMessage);

    public enum LogType
    {
        Debug = 0,
        Error = 1,
        Fatal = 2,
        Info = 3,
        Trace = 4,
        Warn = 5
    }

    public class CLogStorer : AStorerBase
    {
        #region 宣告

        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static CLogStorer sLogStorer = null;
        /// <summary>
        /// Passed to the base Initialize as the write interval in seconds.
        /// </summary>
        private const int LOG_IO_TIME = 30;
        /// <summary>
        /// Appended straight to mPath with no separator added, so a non-empty base path must end in
        /// a separator.
        /// </summary>
        private const string LOG_DIR = "logdata\\";

        /// <summary>
        /// When true, Debug messages are stored and the file name changes from one per day to one
        /// per hour.
        /// </summary>
        private bool mEnableDebug;

        /// <summary>
        /// Lines waiting for the next Save2File; AddMessage and the drain in Save2File both work on
        /// it only while holding mJobLock.
        /// </summary>
        private List<string> mSList = new List<string>();

        #endregion
        
        #region 屬性

        public bool EnableDebug
        {
            get
            {
                return mEnableDebug;
            }
            set
            {
                mEnableDebug = value;
            }
        }

        #endregion

        /// <summary>
        /// Raised on the logging caller's thread, after the line is already buffered.
        /// </summary>
        public event InsertMessage OnInsert;

        #region 建構、解構子

        /// <summary>
        /// The constructors are private, so instances come only from GetInstance; this one gives an
        /// empty base path.
        /// </summary>
        private CLogStorer() : base()
        {
            Initialize(LOG_IO_TIME, "");
        }

        private CLogStorer(string inPath) : base()
        {
            Initialize(LOG_IO_TIME, inPath);
        }

        /// <summary>
        /// Writes out anything still buffered when the object is finalized.
        /// </summary>
        ~CLogStorer()
        {
            Terminate();
        }
        #endregion

        #region protected method
        protected override void Initialize(int inWriteSecond, string inPath)
        {
            // Empties the buffer before the base setup runs.
            mSList.Clear();
            base.Initialize(inWriteSecond, inPath);
        }
        
        protected override void Terminate()
        {
            base.Terminate();

            // A final Save2File after the base shutdown step, so lines buffered up to now still
            // reach the file.
            Save2File(DateTime.Now);
        }
        #endregion

        #region public method

        public void ConsoleOnly(string inMessage)
        {
            Console.WriteLine(inMessage);
        }

        /// <summary>
        /// The body is empty, so its calls in Debug and Warn have no effect.
        /// </summary>
        public void DebugOnly(string inMessage)
        {
            // do nothing.
        }

        public void Debug(string inMessage)
        {
            if (string.IsNullOrEmpty(inMessage))
                return;

            DebugOnly(inMessage);

            // The line is stored only with EnableDebug on, but OnInsert below fires either way.
            if (mEnableDebug)
                AddMessage("DEBUG" + '\t' + inMessage);

            InvokeInsertMessage(LogType.Debug, inMessage);
        }

        public void Debug(object inObject, string inMessage)
        {
            if ((inObject == null) || (string.IsNullOrEmpty(inMessage)))
                return;

            // GetName keeps the text after the last dot of the object's ToString, so an object
            // printing "CommLibrary.Foo" with message "Run" logs "Foo.Run".
            Debug(GetName(inObject) + '.' + inMessage);
        }

        public void Error(string inMessage)
        {
            if (string.IsNullOrEmpty(inMessage))
                return;

            // Error and Fatal always echo to the console, while Info and Warn never do.
            Console.WriteLine(inMessage);

            AddMessage("ERROR" + '\t' + inMessage);
            InvokeInsertMessage(LogType.Error, inMessage);
        }

        public void Error(Exception exception)
        {
            if (exception == null)
                return;

            Console.WriteLine(exception.ToString());

            // Tabs become underscores and newlines become spaces, so a multi-line stack trace
            // stays on one tab-separated log line; carriage returns are left as they are.
            AddMessage("ERROR" + '\t' + (exception.ToString()).Replace('\t', '_').Replace('\n', ' '));
            InvokeInsertMessage(LogType.Error, (exception.ToString()).Replace('\t', '_').Replace('\n', ' '));            
        }
        
        public void Fatal(string inMessage)
        {
            if (string.IsNullOrEmpty(inMessage))
                return;

            Console.WriteLine(inMessage);

            AddMessage("FATAL" + '\t' + inMessage);
            InvokeInsertMessage(LogType.Fatal, inMessage);
        }

        public void Fatal(object inObject, string inMessage)
        {
            if ((inObject == null) || (string.IsNullOrEmpty(inMessage)))
                return;

            Fatal(GetName(inObject) + '.' + inMessage);
        }

        public void Info(string inMessage)
        {
            if (string.IsNullOrEmpty(inMessage))
                return;

            AddMessage("INFO" + '\t' + inMessage);
            InvokeInsertMessage(LogType.Info, inMessage);
        }

        public void Trace(string inMessage)
        {
            // This overload always echoes to the console; use the bool overload to log without
            // echoing.
            Trace(inMessage, true);           
        }

        public void Trace(object inObject, string inMessage)
        {
            if ((inObject == null) || (string.IsNullOrEmpty(inMessage)))
                return;

            Trace(GetName(inObject) + '.' + inMessage);
        }

        public void Trace(string inMessage, bool inIsShow)
        {
            if (string.IsNullOrEmpty(inMessage))
                return;

            if (inIsShow)
                ConsoleOnly(inMessage);

            AddMessage("TRACE" + '\t' + inMessage);
            InvokeInsertMessage(LogType.Trace, inMessage);
        }

        public void Warn(string inMessage)
        {
            if (string.IsNullOrEmpty(inMessage))
                return;

            DebugOnly(inMessage);

            AddMessage("WARN" + '\t' + inMessage);
            InvokeInsertMessage(LogType.Warn, inMessage);
        }

        public void Warn(object inObject, string inMessage)
        {
            if ((inObject == null) || (string.IsNullOrEmpty(inMessage)))
                return;

            Warn(GetName(inObject) + '.' + inMessage);
        }

        public void WriteToFileNow()
        {
            // Flushes the buffer at once instead of waiting for the next timer tick.
            Save2File(DateTime.Now);
        }
        #endregion

        #region private method

        protected override void Elapsed(System.Timers.ElapsedEventArgs e)
        {
            // The header gets the timer's signal time, but the file name below still uses the
            // current clock.
            Save2File(e.SignalTime);
        }

        private void AddMessage(string inMessage)
        {
            // The line format is time, tab, tag, tab, text, for example "14:03:27\tERROR\tdisk
            // full".
            string sMessage = GetNowString() + '\t' + inMessage;
            lock (mJobLock)
            {
                mSList.Add(sMessage);
            }
        }

        private void InvokeInsertMessage(LogType inLogType, string inMessage)
        {
            if ((OnInsert != null) && (!string.IsNullOrEmpty(inMessage)))
                OnInsert(inLogType, inMessage);
        }

        private void Save2File(DateTime inDateTime)
        {
            // With nothing buffered no file is touched and no empty header block is written.
            if (mSList.Count == 0)
                return;

            StringBuilder sb = new StringBuilder();

            sb.AppendLine(";========================================");
            sb.AppendLine(";          " + inDateTime.ToString("yyyy/MM/dd HH:mm:ss"));
            sb.AppendLine(";========================================");

            lock (mJobLock)
            {
                foreach (string s in mSList)
                    sb.AppendLine(s);

                // The list is cleared inside the lock, so lines added while the block is being
                // built wait for the next save.
                mSList.Clear();
            }

            sb.AppendLine("");

            String strDir = mPath + LOG_DIR;
            // The daily pattern is yyyyMMdd_log.txt; with debug on, yyyyMMddHH gives one file per
            // hour.
            String strFilename = DateTime.Now.ToString("yyyyMMdd") + "_log.txt";

            if (mEnableDebug)
                strFilename = DateTime.Now.ToString("yyyyMMddHH") + "_log.txt";

            // The block is appended to the end of the file as UTF-8 text.
            SaveByteArray2FileEnd(strDir, strFilename, Encoding.UTF8.GetBytes(sb.ToString()));
        }
        #endregion

        #region static method

        private static string GetName(object inObject)
        {
            // When ToString has no dot, LastIndexOf returns -1, the start becomes 0 and the whole
            // string is kept.
            return inObject.ToString().Substring(inObject.ToString().LastIndexOf('.') + 1);
        }

        private static string GetNowString()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }
        #endregion

        #region static singleton instance

        public static CLogStorer GetInstance()
        {
            if (sLogStorer == null)
                sLogStorer = new CLogStorer();

            return sLogStorer;
        }

        /// <summary>
        /// When the instance already exists, inPath is ignored and the existing instance comes back
        /// unchanged.
        /// </summary>
        public static CLogStorer GetInstance(string inPath)
        {
            if (sLogStorer == null)
                sLogStorer = new CLogStorer(inPath);

            return sLogStorer;
        }

        #endregion
    }
}
