using System;
using System.IO;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
/*****************************
 *  Feature:實作寫檔子程式的基底提供下層來繼承用，像是EAP IO_Process
 *****************************/
namespace CommLibrary
{
    /// <summary>
    /// Subclasses call Initialize to start periodic ticks, implement Elapsed to flush their data,
    /// and call Terminate to stop.
    /// </summary>
    public abstract class AStorerBase
    {
        /// <summary>
        /// Bounds for WriteSecond, in seconds.
        /// </summary>
        public const int MIN_IO_TIME = 10;
        public const int MAX_IO_TIME = 3600;

        //from Properties
        protected int mWriteSecond;
        protected string mPath;

        //job control
        /// <summary>
        /// Timer handler
        /// </summary>
        protected System.Timers.Timer mJobTimer;
        protected object mJobLock = new object();

        #region Properties

        /// <summary>
        /// Set/Get Write Timer Second
        /// while timeout, write all data to file
        /// </summary>
        public int WriteSecond
        {
            get
            {
                return mWriteSecond;
            }
            set
            {
                // Out-of-range values are clamped, not rejected. Example: 5 becomes 10, 7200
                // becomes 3600.
                if (value < MIN_IO_TIME) mWriteSecond = MIN_IO_TIME;
                else if (MAX_IO_TIME < value) mWriteSecond = MAX_IO_TIME;
                else mWriteSecond = value;
            }
        }
        /// <summary>
        /// Set/Get Path of Data store folder
        /// </summary>
        public string Path
        {
            get
            {
                return mPath;
            }
            set
            {
                bool bLocked = false;
                try
                {
                    // Passing bLocked by ref means Exit in finally runs only if the lock was
                    // actually taken.
                    Monitor.Enter(mJobLock, ref bLocked);
                    //CheckPath
                    mPath = value;
                    // Adds a trailing backslash so path + file name concatenation works. Example:
                    // "D:\data" becomes "D:\data\". An empty value stays empty, and null throws.
                    if (mPath.Length > 0 &&
                        (mPath.LastIndexOf('\\') == -1 || mPath.LastIndexOf('\\') != mPath.Length - 1))
                    {
                        mPath += "\\";
                    }
                }
                finally
                {
                    if (bLocked) Monitor.Exit(mJobLock);
                }
            }
        }

        #endregion Properties

        #region Methods
        /// <summary>
        /// Common Init encapsulation
        /// </summary>
        /// <param name="inWriteSecond"></param>
        /// <param name="inPath"></param>
        protected virtual void Initialize(int inWriteSecond, string inPath)
        {
            // The properties run first, so clamping and the trailing backslash apply before the
            // timer is built. Example: 10 seconds gives an interval of 10000 ms.
            WriteSecond = inWriteSecond;
            Path = inPath;
            mJobTimer = new System.Timers.Timer(mWriteSecond * 1000);
            // System.Timers.Timer raises Elapsed on the thread pool and repeats by default, so a
            // slow Elapsed can overlap the next tick.
            mJobTimer.Elapsed += new ElapsedEventHandler(mJobTimer_Elapsed);
            mJobTimer.Start();
        }

        /// <summary>
        /// Common terminate method encapsulation
        /// </summary>
        protected virtual void Terminate()
        {
            // Initialize must have run first, otherwise mJobTimer is null.
            mJobTimer.Stop();
            mJobTimer = null;
        }
        /// <summary>
        /// __AUTO__
        ///  Implementation write file thread
        /// </summary>
        /// <param name="e">Handler's args</param>
        private void mJobTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Elapsed(e);
            // The interval is re-read after every tick, so a changed WriteSecond takes effect from
            // the next period. Setting Interval also restarts the countdown. Terminate may have
            // nulled mJobTimer meanwhile; the stopped timer is then left alone.
            System.Timers.Timer timer = mJobTimer;
            if (timer != null) timer.Interval = mWriteSecond * 1000;
        }
        #endregion Methods

        #region Abstract Methods
        /// <summary>
        /// __AUTO__
        /// Times up, staff in this method
        /// </summary>
        /// <param name="e">Timer handler's args</param>
        protected abstract void Elapsed(ElapsedEventArgs e);
        #endregion Abstract Methods
        
        #region General Method
        /// <summary>
        /// The utility method, save the byte array to destination file from target source file from tail
        /// </summary>
        /// <param name="inPath">The destination path</param>
        /// <param name="inFile">The destination file Name</param>
        /// <param name="inByteArray">Array to save</param>
        /// <returns>False when the folder or file could not be written</returns>
        public static bool SaveByteArray2FileEnd(string inPath, string inFile, byte[] inByteArray)
        {
            // Null or empty data returns before any folder or file is created.
            if (inByteArray == null || inByteArray.Length == 0) return true;
            try
            {
                if (!Directory.Exists(inPath)) Directory.CreateDirectory(inPath);
                // inPath must end with a separator. OpenOrCreate followed by a seek to the end
                // makes this an append, and FileShare.Read lets readers open the file meanwhile.
                using (FileStream binFile = new FileStream(inPath + inFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read))
                {
                    binFile.Seek(0, SeekOrigin.End);
                    binFile.Write(inByteArray, 0, inByteArray.Length);
                    binFile.Flush();
                    binFile.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                // Errors are printed to the console and reported by the false result.
                Console.WriteLine("Happened Exception:\n" + e.ToString());
                return false;
            }
        }
        #endregion General Method
    }
}
