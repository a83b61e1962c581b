/*
 * Holds one card's identity and settings and drives a serial card reader to read the card number,
 * log in, write block 1 and erase the card. DoReadCardSNo must run first: it fills uidcode and
 * UID, and every later operation derives its sector login key from uidcode through AKeyEncrypt.
 * The write methods build block 1 as hex text from cardtype plus either the dates or the
 * Construction code. When project encryption is on, they pass a check code from TypeEncrypt along
 * with the block; TypeEncrypt mixes the project code, the UID and the block data through the same
 * CRC routine. Every operation opens the port named in GlobalVar, loading system parameters first
 * when that port is empty, and reports the reader replies through its ref message.
 */
using System;
using System.Windows.Forms;
using MeldeLio;

namespace CommonFunction
{
    #region 卡片信息 以及操作函数
   

    /// <summary>
    /// 卡片信息 以及操作函数
    /// </summary>
    public class clTouchCardInfo
    {
        private byte _cardtype;
        /// <summary>
        /// The card's 8 serial bytes, copied by DoReadCardSNo; null until then. AKeyEncrypt and
        /// TypeEncrypt read all 8 bytes.
        /// </summary>
        private byte[] _uidcode;
        /// <summary>
        /// Decimal card number text; assigning it through UID also recomputes _UID8.
        /// </summary>
        private string _UID;        
        /// <summary>
        /// Hex form of _UID with the low four bytes reversed; null when _UID is not a valid 64-bit
        /// unsigned number.
        /// </summary>
        private string _UID8;
        private string _ProjID;
        private string _Construction;
        private UInt32 _cardzone;
        /// <summary>
        /// Validity start and end, packed into block 1 by DateTimeTo4Byte, which keeps only the
        /// tens digit of the minute.
        /// </summary>
        private DateTime _begindatetime;
        private DateTime _enddatetime;
        private int[] _zoneid;
        private int[] _suiteid;
        private int[] _unitid;
        private int[] _PubAreaid;  
        private string  lockspkey;        //锁类型
        private string  locksname;        //锁类型名称

        #region 初始值 得到或设置。

        /// <summary>
        /// 得到或设置 卡类型。
        /// </summary>
        /// <since>1.0</since>
        public byte cardtype
        {
            [System.Diagnostics.DebuggerStepThrough()] 
            get { return _cardtype; }
            [System.Diagnostics.DebuggerStepThrough()] 
            set { _cardtype = value; }
        }

        /// <summary>
        /// 得到或设置 卡号字节。
        /// </summary>
        /// <since>1.0</since>
        public byte[] uidcode
        {
            [System.Diagnostics.DebuggerStepThrough()] 
            get { return _uidcode; }
            [System.Diagnostics.DebuggerStepThrough()] 
            set { _uidcode = value; }
        }

        /// <summary>
        /// 得到或设置 卡号。
        /// </summary>
        /// <since>1.0</since>
        public string UID
        {
            [System.Diagnostics.DebuggerStepThrough()] 
            get { return _UID; }
            [System.Diagnostics.DebuggerStepThrough()] 
            set {
                _UID = value;
                try
                {
                    // Formats the number as 16 uppercase hex digits; a non-numeric, negative or
                    // over-range value throws, and the catch leaves _UID8 null.
                    _UID8 = Convert.ToUInt64(_UID).ToString("X16");
                    // Keeps the high four bytes in order and reverses the low four:
                    // 333649202108006544 gives 04A15C2E7B3D8090 and then 04A15C2E90803D7B.
                    _UID8 = _UID8.Substring(0, 8) + _UID8.Substring(14, 2) + _UID8.Substring(12, 2) + _UID8.Substring(10, 2) + _UID8.Substring(8, 2);
                }
                catch
                { _UID8 = null; }
            }
        }

        /// <summary>
        /// 得到或设置 卡号。
        /// </summary>
        /// <since>1.0</since>
        public string UID8
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _UID8; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _UID8 = value; }
        }

        /// <summary>
        /// 得到或设置 工程项目信息 指定项目区域 的卡操作，须输入此项
        /// </summary>
        /// <since>1.0</since>
        public string ProjID
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _ProjID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _ProjID = value; }
        }

        /// <summary>
        /// 得到或设置 门锁控制区域 指定门锁控制电池电量状态 的卡操作，须输入此项
        /// </summary>
        /// <since>1.0</since>
        public string Construction
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _Construction; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _Construction = value; }
        }

        /// <summary>
        /// 得到或设置 权限编号 指定门锁权限组 的卡操作，须输入此项
        /// </summary>
        /// <since>1.0</since>
        public UInt32 cardzone
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _cardzone; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _cardzone = value; }
        }

        public DateTime begindatetime
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _begindatetime; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _begindatetime = value; }
        }

        public DateTime enddatetime
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _enddatetime; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _enddatetime = value; }
        }

        public int[] zoneid
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _zoneid; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _zoneid = value; }
        }

        public int[] suiteid
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _suiteid; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _suiteid = value; }
        }

        public int[] unitid
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _unitid; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _unitid = value; }
        }

        public int[] PubAreaid
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return _PubAreaid; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { _PubAreaid = value; }
        }

        public string Lockspkey
        {
            get
            {
                return lockspkey;
            }
            set
            {
                lockspkey = value;
            }
        }

        public string Locksname
        {
            get
            {
                return locksname;
            }
            set
            {
                locksname = value;
            }
        }

        #endregion

        #region 私有函数 日期和DWORD类型互相转换

        /// <summary>
        /// 日期转成4字节，需按位拼接
        /// </summary>
        /// <param name="dtValue"></param>
        /// <returns></returns>
        /// <since>1.0</since>
        private string DateTimeTo4Byte(DateTime dtValue)
        {
            //年月日时
            string s = string.Empty;
            //年-2000
            s = (dtValue.Year - 2000).ToString().PadLeft(2, '0');
            //分/10
            s += dtValue.Minute.ToString().PadLeft(2, '0').Substring(0, 1); 
            //月的第四位
            s += dtValue.Month.ToString("X1");
            //日
            s += dtValue.Day.ToString().PadLeft(2, '0');
            //小时
            s += dtValue.Hour.ToString().PadLeft(2, '0');
            // The result is 8 characters: year minus 2000, the minute's tens digit, the month as
            // one hex digit, then day and hour. For example, 2025-03-04 10:25 gives 25230410 and
            // 2026-12-31 23:59 gives 265C3123. Years outside 2000 to 2099 change the length, and
            // the minute's units digit is lost.
            return s;
        }

        /// <summary>
        /// Reverses DateTimeTo4Byte on an 8-character string: 25230410 becomes 2025/03/04 10:20:00,
        /// the minute coming back as its tens digit times ten. The text is parsed by
        /// Convert.ToDateTime under the current culture, and a malformed field throws.
        /// </summary>
        private DateTime ByteToDateTime(string strByte)
        {
            string sYear = Convert.ToString(Convert.ToInt16(strByte.Substring(0, 2))  + 2000);
            string sMin = strByte.Substring(2, 1) + "0";
            
            // The month comes back from one hex digit, so C becomes 12 and is padded to two
            // digits.
            string sMonth = Convert.ToString(Convert.ToInt16(strByte.Substring(3, 1), 16)).PadLeft(2,'0');
            string sDay = strByte.Substring(4, 2);
            string sHour = strByte.Substring(6, 2);

            return Convert.ToDateTime(sYear + "/" + sMonth + "/" + sDay + " " + sHour + ":" + sMin + ":00");
        }
        

        #endregion

        #region CRC16算法 用于业主卡动态部分位置生成

        /// <summary>
        /// One step of the reflected CRC-16 with polynomial 0x8408. Only the low byte of udata is
        /// mixed in, then eight right shifts each XOR in the polynomial when the bit shifted out
        /// was 1.
        /// </summary>
        uint CRCByte(uint crc, uint  udata)
        {
            uint i;
            udata &= 0xff;
            crc ^=udata;
            for (i = 0; i < 8; i++)
            {
                UInt32 chk; chk = crc; 
                crc >>= 1;
                if ((chk & 1) != 0)
                    crc ^= 0x8408;
            }
            return crc;
        }

        /// <summary>
        /// Runs CRCByte over udata[iBegin] through udata[iBegin + length - 1]. The seed is the Key
        /// entry chosen by the low three bits of the first element, and the final XOR uses the Key
        /// entry chosen by the low three bits of the result. The caller must supply at least iBegin
        /// + length elements.
        /// </summary>
        uint Encrypt(uint[] udata,int iBegin, int length)
        {
            uint[] Key = { 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000, 0x0000 };
            uint retValue = Key[udata[iBegin] & 0x07];
            
            int indexData = iBegin;
            while (length > 0)
            {
                retValue = CRCByte(retValue, udata[indexData]);  //效验码 两字节
                indexData++;
                length--;
            }

            retValue ^= Key[retValue & 0x07];

            return retValue;
        }


        #endregion

        #region 卡片操作 动态验证A密钥 2011-4-14

        /// <summary>
        /// Derives the 12-hex-character login key from the 8 UID bytes. Each of the first four
        /// bytes is XORed with the byte four places later, then Encrypt runs over the overlapping
        /// pairs 0–1, 1–2 and 2–3. UIDCode must hold 8 bytes; a null one throws
        /// NullReferenceException, which the callers let propagate.
        /// </summary>
        private string AKeyEncrypt(byte[] UIDCode)
        { 
            UInt32[]  udata = new UInt32[20];
             
            for(int i=0;i<4;i++)
                udata[i] = (UInt32)(UIDCode[i] ^ UIDCode[i + 4]);

            UInt32 retValue;
            retValue = Encrypt(udata, 0, 2);
            string s = string.Empty;
            // Each 16-bit result is written low byte first in lowercase, so 0x1A2B becomes 2b1a.
            s = Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            retValue = Encrypt(udata, 1, 2);
            s += Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            retValue = Encrypt(udata, 2, 2);
            s += Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            return s;
        }

        #endregion

        #region 卡片操作 卡类型加密算法 要求块32位字支持内容。2011-4-14

        /// <summary>
        /// 2字
        /// </summary>
        /// <param name="ProjCode"></param>
        /// <param name="UIDCode"></param>
        /// <param name="BK1_Data">块1内容</param>
        /// <param name="Zone">有效区号</param>
        /// <returns></returns>
        /// <since>1.0</since>
        [System.Obsolete("使用TypeEncrypt(string ProjCode, byte[] UIDCode, string BK1_Data)", true)]
        private string TypeEncryptOLD(string ProjCode, byte[] UIDCode, string BK1_Data, UInt32 Zone)
        {
            // Marked obsolete with error set, so any call fails to compile. Unlike TypeEncrypt, it
            // takes KEYDATA[6] and KEYDATA[7] from the low and high bytes of Zone added to
            // KEYDATA[0] and KEYDATA[1], so Zone bits above 16 never count. It also does not pad
            // BK1_Data, which therefore must hold at least 24 hex characters.
            UInt32[]  udata = new UInt32[20];
            UInt32[]  KEYDATA = new UInt32[20];
            //取得KEY
            for (int i = 0; i < 6; i++)
                KEYDATA[i] = (UInt32)Convert.ToByte(BK1_Data.Substring(i * 2, 2), 16) + (UInt32)Convert.ToByte(BK1_Data.Substring((i + 6) * 2, 2), 16);
            
            //Zone的支持范围不能大于65535
            KEYDATA[6] = KEYDATA[0] + (Zone & 0xff);
            KEYDATA[7] = KEYDATA[1] + ((Zone >> 8) & 0xff);

            //计算项目代码
            for (int i = 0; i < 8; i++) 
                udata[i] = ProjCode[i] ^ KEYDATA[i];
            
            UInt32 retValue;
            retValue = Encrypt(udata, 0, 8);

            string s = string.Empty;
            s = Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');


            //计算卡号UID
            for (int i = 0; i < 8; i++)
                udata[i] = UIDCode[i] ^ KEYDATA[i];

            retValue = Encrypt(udata, 0, 8);
            s += Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');
            
            return s;
        }

        /// <summary>
        /// 2字
        /// </summary>
        /// <param name="ProjCode"></param>
        /// <param name="UIDCode"></param>
        /// <param name="BK1_Data">块1内容</param>
        /// <returns></returns>
        /// <since>1.0</since>
        public string TypeEncrypt(string ProjCode, byte[] UIDCode, string BK1_Data)
        {
            // Returns 8 lowercase hex characters: a 16-bit code over the project code, then one
            // over the UID, each written low byte first.
            UInt32[]  udata = new UInt32[20];
            UInt32[]  KEYDATA = new UInt32[20];

            // Pads BK1_Data with zeros or cuts it to 32 hex characters, so the 24-character block
            // 1 from the write methods still parses; only its first 12 bytes feed the key.
            string BK_PADDATA = "00000000000000000000000000000000"; 
            BK1_Data = (BK1_Data + BK_PADDATA).Substring(0, BK_PADDATA.Length); 

            //取得KEY
            for (int i = 0; i < 6; i++)
                KEYDATA[i] = (UInt32)Convert.ToByte(BK1_Data.Substring(i * 2, 2), 16) + (UInt32)Convert.ToByte(BK1_Data.Substring((i + 6) * 2, 2), 16);

            // KEYDATA[0..5] are sums of byte i and byte i+6, up to 510 each. Here + binds tighter
            // than ^, so KEYDATA[6] is (K0 + K1) ^ K2. For block 3100000025230410265C3123, K0 =
            // 0x31 + 0x04 = 53, K1 = 16 and K2 = 38, giving 69 ^ 38 = 99.
            KEYDATA[6] = KEYDATA[0] + KEYDATA[1] ^ KEYDATA[2];
            KEYDATA[7] = KEYDATA[3] + KEYDATA[4] ^ KEYDATA[5];

            //计算项目代码
            for (int i = 0; i < 8; i++)
                udata[i] = ProjCode[i] ^ KEYDATA[i];

            UInt32 retValue;
            // ProjCode must have at least 8 characters. Each character code is XORed with its key
            // word, and CRCByte then uses only the low byte of each result.
            retValue = Encrypt(udata, 0, 8);

            string s = string.Empty;
            s = Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            //计算卡号UID
            for (int i = 0; i < 8; i++)
                udata[i] = UIDCode[i] ^ KEYDATA[i];

            // The same eight key words are reused for the UID, which must supply 8 bytes.
            retValue = Encrypt(udata, 0, 8);
            s += Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            return s;
        }
        #endregion

        #region 卡片操作 单元加密算法 要求块128位字支持内容。

        /// <summary>
        /// Builds the same two-part, 8-hex-character code as TypeEncrypt, but its 8 key words come
        /// from three 16-byte blocks and the number BK_Num.
        /// </summary>
        public string UnitEncrypt(string ProjCode, byte[] UIDCode, String BK4_Data, String BK5_Data, String BK6_Data, Int32 BK_Num)
        {
            UInt32[] udata = new UInt32[20];
            UInt32[] KEYDATA = new UInt32[20];
            string BK_PADDATA = "00000000000000000000000000000000"; 


            // Each block is padded with zeros or cut to 32 hex characters before its bytes are
            // read.
            BK4_Data = (BK4_Data + BK_PADDATA).Substring(0, BK_PADDATA.Length); 
            BK5_Data = (BK5_Data + BK_PADDATA).Substring(0, BK_PADDATA.Length); 
            BK6_Data = (BK6_Data + BK_PADDATA).Substring(0, BK_PADDATA.Length); 

            // The last 4 bytes of BK6_Data are forced to zero before mixing, so they never change
            // the result.
            BK6_Data = BK6_Data.Substring(0, BK6_Data.Length - 8) + "00000000";
            //取得KEY
            for (int i = 0; i < 16; i++)
                KEYDATA[i] = (UInt32)((Convert.ToInt16(BK4_Data.Substring(i * 2, 2), 16) ^ BK_Num)
                                    + (Convert.ToInt16(BK5_Data.Substring(i * 2, 2), 16) ^ (BK_Num + 1))
                                    + (Convert.ToInt16(BK6_Data.Substring(i * 2, 2), 16) ^ (BK_Num + 2)));

            // Folds the 16 words into 8 by adding the upper half. With the test blocks and BK_Num
            // 3, word 0 is (0x00^3)+(0x0F^4)+(0xFF^5) = 264 and word 8 is
            // (0x88^3)+(0x07^4)+(0xFF^5) = 392, so KEYDATA[0] becomes 656.
            for (int i = 0; i < 8; i++)
                KEYDATA[i] = KEYDATA[i] + KEYDATA[i + 8];

                //计算项目代码
            for (int i = 0; i < 8; i++)
                udata[i] = ProjCode[i] ^ KEYDATA[i];

            UInt32 retValue;
            // From here the project code and UID are mixed exactly as in TypeEncrypt.
            retValue = Encrypt(udata, 0, 8);

            string s = string.Empty;
            s = Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            //计算卡号UID
            for (int i = 0; i < 8; i++)
                udata[i] = UIDCode[i] ^ KEYDATA[i];

            retValue = Encrypt(udata, 0, 8);
            s += Convert.ToString((retValue & 0xff), 16).PadLeft(2, '0');
            s += Convert.ToString(((retValue >> 8) & 0xff), 16).PadLeft(2, '0');

            return s;
        }

        #endregion

        #region 读卡操作

        /// <summary>
        /// 获取卡号操作。
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        /// <since>1.0</since>
        public bool DoReadCardSNo(ref string message)
        {
            // Returns true only when the reader reply contains OK,; message then holds that raw
            // reply.
            bool bRetValue = false;
            string msg = string.Empty;

            // An empty port means system parameters have not been loaded yet, so they are read
            // before the reader object is created.
            if (GlobalVar.IM1000Port.Equals(string.Empty))
                GlobalVar.doGetSystemParam();
            clIM1000Info OIM1000 = new clIM1000Info(GlobalVar.IM1000Port);
            
            //默认读卡器超时时间
            OIM1000.itimeout = GlobalVar.IM1000timeout;

            //读卡器串口打开失败
            try
            {
                OIM1000.SERIALCOM.Open();
                
            }
            catch (Exception ex2)
            {
                // The open error is reported with the localized IM1000msg01 text followed by the
                // exception text.
                msg = MeldeLio.clSelleVelInfo.TryGetLangValue("IM1000msg01", "IM1000msg01") + ex2.Message;
                message = msg;
                OIM1000.SERIALCOM.Close();
                return false;
            }


            //读操作前
                byte[] sn=new byte[255];
                // sn receives the serial bytes that are copied into _uidcode below.
                msg = OIM1000.IM1000ReadCardSNo(ref sn);

                //正常OK
                if (!(msg.IndexOf("OK,") < 0))
                {
                    bRetValue = true;
                    // Everything after the first three characters becomes UID, which assumes OK,
                    // leads the reply; going through the UID property also sets UID8.
                    UID = msg.Substring(3, msg.Length - 3);

                    // Only the first 8 bytes of sn are kept; every later login key and check code
                    // is derived from them.
                    _uidcode = new byte[8];
                    Array.Clear(_uidcode, 0, _uidcode.Length);
                    Array.Copy(sn, 0, _uidcode, 0, _uidcode.Length);
                }
                else
                {
                    //机具连接失败
                    msg = MeldeLio.clSelleVelInfo.TryGetLangValue("IM1000msg16", "IM1000msg16");
                    
                }
            // On a reply without OK, msg was replaced by the IM1000msg16 text, so message then no
            // longer shows what the reader said.
            OIM1000.SERIALCOM.Close();
            message = msg;
            return bRetValue;
        }

        /// <summary>
        /// 用A密钥，验证卡的有效性。
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool DoVerifyCard(ref string message)
        {
            // message is written only on failure; on success the caller's previous value stays.
            bool bRetValue = false;
            string msg = string.Empty;

            if (GlobalVar.IM1000Port.Equals(string.Empty))
                GlobalVar.doGetSystemParam();
            clIM1000Info OIM1000 = new clIM1000Info(GlobalVar.IM1000Port);
            
            //默认读卡器超时时间
            OIM1000.itimeout = GlobalVar.IM1000timeout + 100;

            //读卡器串口打开失败
            try
            {
                OIM1000.SERIALCOM.Open();

            }
            catch (Exception ex2)
            {
                // Unlike DoReadCardSNo, the open error text here is a constant prefix, not
                // localized.
                msg = "OPEN PORT ERROR:" + ex2.Message;
                bRetValue = false;
                message = msg;
                OIM1000.SERIALCOM.Close();
                return bRetValue;
            }

            // The try/finally closes the port even when AKeyEncrypt throws because no card was
            // read and uidcode is null.
            try
            {
                //读操作前
                string strAKeyEncrypt = AKeyEncrypt(uidcode);
                // Logs in to sector 0 with the key derived from this card's UID; any reply without
                // OK, counts as failure.
                string readResult = OIM1000.IM1000LoginCard(0, strAKeyEncrypt);
                msg += readResult + "\n";

                //正常OK
                if (readResult.IndexOf("OK,") < 0)
                {
                    bRetValue = false;
                    message = msg;
                }
                else
                {
                    bRetValue = true;
                }
            }
            finally
            {
                OIM1000.SERIALCOM.Close();
            }
            return bRetValue;
        }

        #endregion

        #region 写卡操作 按每种类型卡写卡

        /// <summary>
        /// 业主卡-全部有效
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool DoWrieteCardType31(ref string message)
        {
            // Starts as success and each failed step clears it. Unless the port fails to open,
            // message always ends with the collected reader replies.
            var retValue = true;
            string msg = string.Empty;

            string[] Param_ScoutData = new string[65];
            Array.Clear(Param_ScoutData, 0, Param_ScoutData.Length);

            // Block 1 text is two hex digits of cardtype, six zeros, then the start and end dates:
            // 24 characters, for example 31000000 25230410 265C3123.
            Param_ScoutData[1] = cardtype.ToString("x2") + "000000" + DateTimeTo4Byte(begindatetime) + DateTimeTo4Byte(enddatetime);

            if (GlobalVar.IM1000Port.Equals(string.Empty))
                GlobalVar.doGetSystemParam();
            clIM1000Info OIM1000 = new clIM1000Info(GlobalVar.IM1000Port);
            
            //默认读卡器超时时间
            OIM1000.itimeout = GlobalVar.IM1000timeout + 100;

            //读卡器串口打开失败
            try
            {
                OIM1000.SERIALCOM.Open();

            }
            catch (Exception ex2)
            {
                msg = "OPEN PORT ERROR:" + ex2.Message;
                retValue = false;
                message = msg;
                OIM1000.SERIALCOM.Close();
                return retValue;
            }

            try
            {
                //读操作前
                string strAKeyEncrypt = AKeyEncrypt(uidcode);
                string readResult = OIM1000.IM1000LoginCard(0, strAKeyEncrypt);
                msg += readResult + "\n";

                //正常OK
                if (readResult.IndexOf("OK,") < 0)
                {
                    retValue = false;
                    message = msg;
                }
                else
                {
                    //写数据块前 进行 正常验证工作
                    string valuekey = "";
                    // A check code is computed only when encryption is on and the project code has
                    // exactly 8 characters, which TypeEncrypt needs; otherwise an empty key goes
                    // to the write.
                    if (MeldeLio.clSelleVelInfo.bActiveEncrypt & ((MeldeLio.clSelleVelInfo.sProjectCode.Length == 8)))
                    {
                        valuekey = TypeEncrypt(MeldeLio.clSelleVelInfo.sProjectCode, uidcode, Param_ScoutData[1]);
                    }

                    // The write happens only after a successful sector 0 login and always targets
                    // block 1.
                    readResult = OIM1000.writeblockstr(1, Param_ScoutData[1], valuekey);

                    //读写卡失败
                    msg += readResult + "\n";
                    if (readResult.IndexOf("OK,") < 0)
                    {
                        retValue = false;
                        message = msg;
                    }
                }
                //读写卡失败
                message = msg;
            }
            finally
            {
                OIM1000.SERIALCOM.Close();
            }
            return retValue;
        }

        /// <summary>
        /// 门锁电池状态卡
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool DoWrieteCardType32(ref string message)
        {
            var retValue = true;
            string msg = string.Empty;

            string[] Param_ScoutData = new string[65];
            Array.Clear(Param_ScoutData, 0, Param_ScoutData.Length);

            // Construction is left-padded with 0 to 8 characters and cut to the first 8; each
            // character is then written as its code in two hex digits. So AB12 becomes 0000AB12
            // and then 3030303041423132. Characters above U+00FF make Convert.ToByte throw.
            char[] sCodeChars = Construction.PadLeft(8, '0').ToCharArray(0, 8);
            // Same 8-character header as type 31; the 16 hex characters of the code follow, for 24
            // in all.
            Param_ScoutData[1] = cardtype.ToString("x2") + "000000";

            foreach (Char C in sCodeChars)
                Param_ScoutData[1] += Convert.ToByte(C).ToString("x2");
            
            if (GlobalVar.IM1000Port.Equals(string.Empty))
                GlobalVar.doGetSystemParam();
            clIM1000Info OIM1000 = new clIM1000Info(GlobalVar.IM1000Port);
            
            //默认读卡器超时时间
            OIM1000.itimeout = GlobalVar.IM1000timeout + 100;

            //读卡器串口打开失败
            try
            {
                OIM1000.SERIALCOM.Open();

            }
            catch (Exception ex2)
            {
                msg = "OPEN PORT ERROR:" + ex2.Message;
                retValue = false;
                message = msg;
                OIM1000.SERIALCOM.Close();
                return retValue;
            }

            try
            {
                //读操作前
                string strAKeyEncrypt = AKeyEncrypt(uidcode);
                string readResult = OIM1000.IM1000LoginCard(0, strAKeyEncrypt);
                msg += readResult + "\n";

                //正常OK
                if (readResult.IndexOf("OK,") < 0)
                {
                    retValue = false;
                    message = msg;
                }
                else
                {
                    //写数据块前 进行 正常验证工作
                    string valuekey = "";
                    // Same encryption rule as DoWrieteCardType31, with the check code covering the
                    // Construction bytes.
                    if (MeldeLio.clSelleVelInfo.bActiveEncrypt & ((MeldeLio.clSelleVelInfo.sProjectCode.Length == 8)))
                    {
                        valuekey = TypeEncrypt(MeldeLio.clSelleVelInfo.sProjectCode, uidcode, Param_ScoutData[1]);
                    }

                    readResult = OIM1000.writeblockstr(1, Param_ScoutData[1], valuekey);

                    //读写卡失败
                    msg += readResult + "\n";
                    if (readResult.IndexOf("OK,") < 0)
                    {
                        retValue = false;
                        message = msg;
                    }
                }
                //读写卡失败
                message = msg;
            }
            finally
            {
                OIM1000.SERIALCOM.Close();
            }
            return retValue;
        }

        #endregion

        #region 清除卡数据 按闭锁和设置计算处理。

        /// <summary>
        /// 清除卡数据 注意 只通用于业主卡 准确的应用根据卡的类型来设置 
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool DoEraseCard(ref string message)
        {
            var retValue = true;
            string msg = string.Empty;

            string[] Param_ScoutData = new string[65];
            Array.Clear(Param_ScoutData, 0, Param_ScoutData.Length);

            if (GlobalVar.IM1000Port.Equals(string.Empty))
                GlobalVar.doGetSystemParam();
            clIM1000Info OIM1000 = new clIM1000Info(GlobalVar.IM1000Port);
            
            //默认读卡器超时时间
            OIM1000.itimeout = GlobalVar.IM1000timeout + 100;

            //读卡器串口打开失败
            try
            {
                OIM1000.SERIALCOM.Open();

            }
            catch (Exception ex2)
            {
                msg = "OPEN PORT ERROR:" + ex2.Message;
                retValue = false;
                message = msg;
                OIM1000.SERIALCOM.Close();
                return retValue;
            }

            try
            {
                //将一整张卡除去第一个块，64块之外 的块数据，还原为FFHxN的形式。
                string strAKeyEncrypt = AKeyEncrypt(uidcode);
                string readResult = "";
                // Walks 16 sectors of 4 blocks, logging in to each with the same key derived from
                // the UID. Block 0 and every block a*4+3 are never written.
                for (int a = 0; a <= 15; a++)
                {
                    readResult = OIM1000.IM1000LoginCard(a, strAKeyEncrypt);
                    // msg is reset for each sector, so on failure message holds only the replies
                    // of the sector that failed.
                    msg = readResult + "\n";
                    // A failed login stops the loop at once, before any write in that sector.
                    if (readResult.IndexOf("OK,") < 0)
                    {
                        retValue = false;
                        message = msg;
                        break;
                    }

                    if (a > 0)
                    {
                        // Each write waits 10 ms first.
                        System.Threading.Thread.Sleep(10);
                        readResult = OIM1000.writeblockstr(a * 4 + 0, "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF", "");
                        msg += readResult + "\n";
                        // A failed write of block 0 or 1 only marks the result; the loop still
                        // writes block 2 and then stops.
                        if (readResult.IndexOf("OK,") < 0) retValue = false;
                    }

                    System.Threading.Thread.Sleep(10);
                    readResult = OIM1000.writeblockstr(a * 4 + 1, "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF", "");
                    msg += readResult + "\n";
                    if (readResult.IndexOf("OK,") < 0) retValue = false;

                    System.Threading.Thread.Sleep(10);
                    readResult = OIM1000.writeblockstr(a * 4 + 2, "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF", "");
                    msg += readResult + "\n";
                    if (!retValue || readResult.IndexOf("OK,") < 0)
                    {
                        retValue = false;
                        message = msg;
                        break;
                    }
                }


                //读写卡失败
                if (retValue)
                {
                    // After a complete pass, the last reply (the block 2 write of sector 15) is
                    // checked again and appended to msg a second time.
                    msg += readResult + "\n";
                    if (readResult.IndexOf("OK,") < 0)
                    {
                        retValue = false;
                        message = msg;
                    }
                }

                //读写卡失败
                message = msg;
            }
            finally
            {
                OIM1000.SERIALCOM.Close();
            }
            return retValue;
        }

        #endregion
    }

    #endregion
}
