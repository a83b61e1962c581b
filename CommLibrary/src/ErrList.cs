/*
 * Writes diagnostic output into the application's base directory. The byte overload replaces
 * PollingData.txt with the raw buffer on each call, while the string overload appends a
 * timestamped line to Errorlog.text.
 */
using System;
using System.IO;

namespace CommLibrary
{
    public static class ErrList
    {

        /// <summary>
        /// AddErr
        /// </summary>
        /// <param name="databuffer">byte[] </param>
        public static void AddErr(byte[] databuffer)
        {
            string strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            string filePath = strPath + "PollingData.txt";

            // FileMode.Create truncates an existing file, so only the latest buffer is kept.
            FileStream fs = File.Open(filePath, FileMode.Create, FileAccess.ReadWrite);

            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(databuffer);
            writer.Close();

            fs.Close();
        }

        public static void AddErr(string err)
        {
            string strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            string filePath = strPath + "Errorlog.text";

            // Each call appends the message with the current time and a CRLF; the first call
            // creates the file.
            if (!System.IO.File.Exists(filePath))
            {
                System.IO.File.CreateText(filePath).Close();
            }
            System.DateTime sbBuffer = System.DateTime.Now;

            // The timestamp uses the current culture's date format, and the CRLF is appended by a
            // separate write.
            File.AppendAllText(filePath, err + "  " +  sbBuffer.ToString());
            File.AppendAllText(filePath, "\r\n");
            
        }
    }
}
