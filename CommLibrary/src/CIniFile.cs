/*
 * Reads and writes single key values in INI-format files through the Windows kernel32
 * profile-string functions. The two public methods of IniFile take the file name on every call and
 * pass it straight to the imported function. Both catch every managed exception and drop it, so a
 * failed write shows nothing and a failed read gives an empty string.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace CommLibrary
{
    public static class CINIFile
    {
        public class IniFile
        {
            public string path;

            [DllImport("kernel32")]
            private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
            [DllImport("kernel32")]
            private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);


            /// <summary>
            /// 對INI檔案進行寫入操作的函數，對錯誤不做出處理Ok!
            /// </summary>
            /// <param name="sinifilename">檔名</param>
            /// <param name="Section">標＂Group＂</param>
            /// <param name="Key">Key</param>
            /// <param name="Value">Value</param>
            public void IniWriteValue(string sinifilename, string Section, string Key, string Value)
            {

                try
                {
                    // The Win32 return value is ignored, so the caller cannot tell whether the
                    // value was written.
                    WritePrivateProfileString(Section, Key, Value, sinifilename);
                }
                catch { }
            }
            /// <summary>
            /// 對INI檔案進行讀取操作的函數，對錯誤不做出處理Ok!
            /// </summary>
            /// <param name="sinifilename">檔名</param>
            /// <param name="Section">標＂Group＂</param>
            /// <param name="Key">Key</param>
            /// <returns></returns>
            public string IniReadValue(string sinifilename, string Section, string Key)
            {
                string IniReadValue = "";


                try
                {
                    // The buffer holds 255 characters including the terminating null, so
                    // GetPrivateProfileString cuts longer values to fit.
                    StringBuilder temp = new StringBuilder(255);

                    // The empty default means that a missing section or key reads back as "", the
                    // same as a key set to empty text.
                    GetPrivateProfileString(Section, Key, "", temp, temp.Capacity, sinifilename);

                    IniReadValue = temp.ToString();
                }
                catch { }
                return IniReadValue;
            }


        }

    }

}
