/*
 * Appends text to a file under one static writer lock, so calls from threads in this process run
 * one at a time, whatever path they target. doWriteToFileThreadSafe ends the text with a line
 * break; doWriteToFileThreadSafeEx writes it exactly as given.
 */
using System.Text;
using System.Threading;
using System.IO;
using System.Windows.Forms;

namespace CommLibrary
{
    /// <summary>
    /// 執行緒使用讀寫鎖定來保護寫檔。
    /// </summary>
    public static class clWriteFileWithThreadSafe
    {

        private static ReaderWriterLock readWriteLock = new ReaderWriterLock();
        public static void doWriteToFileThreadSafe(string text, string path)
        {
            // Waits without limit; the finally block releases the lock even when opening or
            // writing the file throws, and the exception still reaches the caller.
            readWriteLock.AcquireWriterLock(Timeout.Infinite);
            
            try
            {
                using (StreamWriter myWriter = new StreamWriter(path, true, Encoding.Default))
                {
                    myWriter.WriteLine(text);
                    myWriter.Close();
                }
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// 含換行符號
        /// </summary>
        /// <param name="text"></param>
        /// <param name="path"></param>
        public static void doWriteToFileThreadSafeEx(string text, string path)
        {
            readWriteLock.AcquireWriterLock(Timeout.Infinite);
            
            try
            {
                using (StreamWriter myWriter = new StreamWriter(path, true, Encoding.Default))
                {
                    myWriter.Write(text);
                    myWriter.Close();
                }
            }
            finally
            {
                readWriteLock.ReleaseWriterLock();
            }
        }


    }
}
