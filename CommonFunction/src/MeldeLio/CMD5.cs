/*
 * Computes the MD5 of a file's contents as a 32-character lowercase hex string, or an empty string
 * when the file cannot be opened or read. The second method only adds a 1,200,000-byte read buffer
 * around the file stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;


namespace MeldeLio
{
    public static class CMD5
    {
        public static string GetFileMD5Hash(string filename)
        {
            string sResult = "";
            try
            {
                using (MD5 md5 = MD5.Create())
                {
                    //The calculations will be done with stream
                    using (FileStream fileStream = File.OpenRead(filename))
                    {
                        // BitConverter gives text like "AB-01"; removing the dashes and
                        // lowercasing gives "ab01".
                        sResult = BitConverter.ToString(md5.ComputeHash(fileStream)).Replace("-", "").ToLower();
                    }
                }
            }
            catch
            {
            }
            // An empty string signals failure, since a real hash is never empty.
            return sResult;
        }
        public static string GetLargeFileMD5Hash(string filename)
        {
            string sResult = "";
            try
            {
                using (MD5 md5 = MD5.Create())
                {
                    //The calculations will be done with stream
                    using (BufferedStream b = new BufferedStream(File.OpenRead(filename), 1200000))
                    {
                        sResult = BitConverter.ToString(md5.ComputeHash(b)).Replace("-", "").ToLower();
                    }
                }
            }
            catch
            {
            }
            return sResult;
        }
    }
}
