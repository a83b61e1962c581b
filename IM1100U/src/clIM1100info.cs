namespace IM1100U
{
    /// <summary>
    /// Process-wide settings shared by every form; static fields with no locking, so each value
    /// holds until something reassigns it and is not saved by this class.
    /// </summary>
    public static class clIM1100info
    {
        #region public static string pReadMothod = "SN";  // SN or KCV 讀取模式

        /// <summary>
        /// Mode values are plain strings, so a value other than the listed ones matches neither
        /// mode.
        /// </summary>
        public static string pReadMothod = "SN";  // SN or KCV 讀取模式

        #endregion

        #region public static string pMifareData = "ASCII";  // HEX or ASCII 讀取Mifare資料模式

        public static string pMifareData = "ASCII";  // HEX or ASCII 讀取Mifare資料模式

        #endregion

        #region public static string pReadSN = "DEC";  // DEC or HEX 讀取模式

        public static string pReadSN = "DEC";  // DEC or HEX 讀取模式

        #endregion

        #region public static bool pSNReverse = false;  // SN 反向模式

        /// <summary>
        /// Tab and Enter are separate flags, so both, either or neither keystroke may follow the
        /// serial number.
        /// </summary>
        public static bool pSNReverse = false;  // SN 反向模式

        #endregion

        #region  public static bool pSNTab = false;  // Tab

        public static bool pSNTab = false;  // Tab

        #endregion

        #region  public static bool pSNEnter = true;  // Enter

        public static bool pSNEnter = true;  // Enter

        #endregion

        #region public static bool pChangeKey = false;  // 改變 Mifare Key B 及 Key A

        public static bool pChangeKey = false;  // 改變 Mifare Key B 及 Key A

        #endregion

        #region public static bool pContinueChangeKey = false;  // 連續改變 Mifare Key B 及 Key A

        public static bool pContinueChangeKey = false;  // 連續改變 Mifare Key B 及 Key A

        #endregion

        #region public static bool pContinueByFile = false;  // 依檔案內容連續改變 Mifare Key B 及 Key A

        /// <summary>
        /// Only the first line of the defaults is true, so the file-driven options start switched
        /// off.
        /// </summary>
        public static bool pContinueByFile = false;  // 依檔案內容連續改變 Mifare Key B 及 Key A

        #endregion

        #region  public static bool pContinueFileHEX = false;  // 連續改變時, 檔案為 HEX 模式

        public static bool pContinueFileHEX = false;  // 連續改變時, 檔案為 HEX 模式

        #endregion
    }
}
