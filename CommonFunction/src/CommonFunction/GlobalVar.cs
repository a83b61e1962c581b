using CommLibrary;

namespace CommonFunction
{
    /// <summary>
    /// System parameters shared by the card operations: the IM1000 reader's port and time-out,
    /// read from the application's Config.xml.
    /// </summary>
    public static class GlobalVar
    {
        //读卡器串口 (empty until doGetSystemParam reads it)
        public static string IM1000Port = string.Empty;
        //读卡器超时时间 (ms)
        public static int IM1000timeout = 1000;

        /// <summary>
        /// Reads IM1000Port and IM1000timeout from Config.xml; missing keys are written there with
        /// their defaults.
        /// </summary>
        public static void doGetSystemParam()
        {
            XmlINI xmlIni = new XmlINI();
            IM1000Port = xmlIni.GetKey("IM1000Port", "COM1");
            IM1000timeout = System.Convert.ToInt32(xmlIni.GetKey("IM1000timeout", "1000"));
        }
    }
}
