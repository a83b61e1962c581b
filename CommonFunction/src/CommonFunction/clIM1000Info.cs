using System;
using System.IO.Ports;

namespace CommonFunction
{
    /// <summary>
    /// The IM1000 card reader on a serial port. Each call sends one command line and returns the
    /// reader's answer line: "OK,..." on success, an error text otherwise.
    /// Commands: "SN" (answer OK,16 hex digits of the serial), "LOGIN sector keyA" and
    /// "WRITE block 32 hex digits".
    /// </summary>
    public class clIM1000Info
    {
        public SerialPort SERIALCOM;
        //每次与读卡器交换的超时时间 (ms)
        public int itimeout = 1000;

        public clIM1000Info(string sPort)
        {
            SERIALCOM = new SerialPort(sPort, 9600, Parity.None, 8, StopBits.One);
            SERIALCOM.NewLine = "\n";
        }

        private string doCommand(string sCommand)
        {
            try
            {
                SERIALCOM.ReadTimeout = itimeout;
                SERIALCOM.WriteTimeout = itimeout;
                SERIALCOM.DiscardInBuffer();
                SERIALCOM.WriteLine(sCommand);
                return SERIALCOM.ReadLine().Trim();
            }
            catch (Exception ex)
            {
                return "ERROR," + ex.Message;
            }
        }

        /// <summary>
        /// 读卡号: the card's 8-byte serial goes into sn[0..7]; returns "OK," and the serial in
        /// decimal.
        /// </summary>
        public string IM1000ReadCardSNo(ref byte[] sn)
        {
            string sAnswer = doCommand("SN");
            if (!sAnswer.StartsWith("OK,"))
                return sAnswer;
            try
            {
                UInt64 uSerial = Convert.ToUInt64(sAnswer.Substring(3), 16);
                for (int i = 0; i < 8; i++)
                    sn[i] = (byte)(uSerial >> (8 * (7 - i)));
                return "OK," + uSerial.ToString();
            }
            catch (Exception ex)
            {
                return "ERROR," + ex.Message;
            }
        }

        /// <summary>
        /// 验证扇区 (0-15) with key A, given as 12 hex digits.
        /// </summary>
        public string IM1000LoginCard(int sector, string key)
        {
            return doCommand("LOGIN " + sector + " " + key);
        }

        /// <summary>
        /// 写块 (0-63) with data + valuekey, padded with 0 to 16 bytes (32 hex digits).
        /// </summary>
        public string writeblockstr(int block, string data, string valuekey)
        {
            return doCommand("WRITE " + block + " " + (data + valuekey).PadRight(32, '0'));
        }
    }
}
