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

            // OpenOrCreate writes from offset 0 without truncating, so a shorter buffer overwrites
            // only the start of an existing file and leaves the old tail.
            FileStream fs = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);

            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(databuffer);
            writer.Close();

            fs.Close();
        }

        public static void AddErr(string err)
        {
            string strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

            string filePath = strPath + "Errorlog.text";

            // On the first call the file is only created and the message is not written; later
            // calls append the message with the current time and a CRLF.
            if (!System.IO.File.Exists(filePath))
            {
                System.IO.File.CreateText(filePath).Close();
            }
            else
            {
                System.DateTime sbBuffer = System.DateTime.Now;

                File.AppendAllText(filePath, err + "  " +  sbBuffer.ToString());
                File.AppendAllText(filePath, System.String.Format("\r\n"));
            }
            
        }
    }
}
