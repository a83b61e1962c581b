/*
 * Encrypts strings with DES into Base64 text and decrypts such text back. The key is the first
 * eight characters of decryptKey1, and the fixed Keys array is the IV. With the provider's
 * defaults this is CBC mode with PKCS7 padding, so equal inputs always give equal output. Both
 * methods return their input unchanged on any failure, so a caller cannot tell a failed call from
 * a result.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using CommLibrary;


namespace MeldeLio
{
    //
    // CDES
    //
    public static class CDES
    {
        private static byte[] Keys = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        private static string decryptKey1 = "KEY_PLACEHOLDER";		  //加密/解密密钥
        private static string decryptKey = "KEY_PLACEHOLDER";		  //加密/解密密钥
        private static string decryptKey2 = "KEY_PLACEHOLDER";		  //加密/解密密钥
        //
        // DES暗号化
        //

        public static string EncryptString(string encryptString)
        {
            try
            {
                // DES needs exactly 8 key bytes; a shorter key string or non-ASCII characters
                // break this, and the catch then returns the input.
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey1.Substring(0, 8));		//以：decryptKey字符串，作为密钥
                byte[] rgbIV = Keys;	//初始化向量：Keys
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                // Writes the final padded block; without it the last block would be missing from
                // mStream.
                cStream.FlushFinalBlock();

                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }

        }

        //
        // DES解読
        //

        public static string DecryptString(string decryptString)
        {
            try
            {
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey1.Substring(0, 8));		//以：decryptKey字符串，作为密钥
                byte[] rgbIV = Keys;	//初始化向量：Keys
                // Input that is not Base64, such as plain text, throws here and comes back
                // unchanged.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);

                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();

                return Encoding.UTF8.GetString(mStream.ToArray());

            }
            catch
            {
                return decryptString;
            }
        }

    }

}
