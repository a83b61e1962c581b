/*
 * Bit and binary-text helpers. doSetBit and doGetBit use the mask 1 << pos, so position 0 is the
 * least significant bit, worth 1. doBinStringToByte and doBytesToBinString convert between strings
 * of 0 and 1 characters and byte arrays at eight characters per byte. The string parser pads on
 * the left with zeros to reach a whole number of bytes.
 */
using System;
using System.Linq;
using System.Text;


namespace CommLibrary
{
    #region CLASS: clBitOperator (Bit操作method)
    /// <summary>
    /// 提供byte，bit相關操作的method.
    /// 依照byte使用後的記憶體格式，由左而右編號為bit0~bit7
    /// </summary>
    public static class clBitOperator
    {
        /// <summary>
        /// public static void doSetBit(ref byte aByte, int iPos, bool value)
        /// </summary>
        /// <param name="aByte">設定的Byte值  </param>
        /// <param name="iPos">需要設定的Bit位置</param>
        /// <param name="value">要設定成0或1</param>
        public static void doSetBit(ref byte aByte, int iPos, bool value)
        {
            if (value)
            {
                // Example: aByte 0x01 with iPos 3 becomes 0x01 | 0x08 = 0x09.
                aByte = (byte)(aByte | (1 << iPos));
            }
            else
            {
                // Positions 8 to 31 change nothing in either branch, because the byte cast drops
                // every mask bit above bit 7.
                aByte = (byte)(aByte & ~(1 << iPos));
            }
        }

        /// <summary>
        /// 取得設定Byte值,的Bit設定是0或1
        /// </summary>
        /// <param name="aByte">欲檢查的Byte值</param>
        /// <param name="pos">欲檢查的設定的Bit位置</param>
        /// <returns>0 or 1 </returns>
        public static bool doGetBit(byte aByte, int pos)
        {
            // Example: 0x31 (00110001) gives true for pos 0 and false for pos 1.
            return (aByte & (1 << pos)) != 0;
        }

        /// <summary>
        /// (2進位bits字串=>byte陣列)
        /// </summary>
        /// <param name="sBin">inString</param>
        /// <param name="bOut">outByte</param>
        /// <returns></returns>
        public static bool doBinStringToByte(string sBin, ref byte[] bOut) // (2進位bits字串=>byte陣列)
        {
            bool bReturn = false;
            try
            {
                int len = sBin.Length % 8;
                if (len != 0)
                {
                    // 自動補0
                    sBin = "00000000" + sBin;
                    // Pads on the left to a whole byte: "101" has remainder 3, becomes
                    // "00000000101" and Substring(3) leaves "00000101".
                    sBin = sBin.Substring(len);
                }
                // An empty string gives a zero-length array and still returns true.
                Array.Resize<byte>(ref bOut, sBin.Length / 8);//調整陣列大小
                int q = 0;
                for (int i = 0; i < sBin.Length; i = i + 8)
                {
                    // Convert.ToByte with base 2 throws on any character other than 0 or 1; the
                    // catch then returns false and leaves bOut resized and partly filled.
                    bOut[q] = Convert.ToByte(sBin.Substring(i, 8), 2);
                    q++;
                }
                bReturn = true;
            }
            catch { }
            return bReturn;
        }

        /// <summary>
        /// (byte陣列=>2進位bits字串)
        /// 1、同0x31 == 00110001
        /// 2、每個byte都會自動補0成8個bit，所以0x06 == 00000110。
        /// </summary>
        /// <param name="inByte">inByte陣列</param>
        /// <returns>回傳字串</returns> 
        public static string doBytesToBinString(byte[] inByte) //(byte陣列=>2進位bits字串)
        {
            StringBuilder sbBits = new StringBuilder();
            foreach (byte b in inByte)
            {
                // PadLeft keeps leading zeros, so each byte always adds exactly eight characters,
                // for example 0x06 adds "00000110".
                sbBits.Append(Convert.ToString(b, 2).PadLeft(8, '0'));
            }
            string out2bits = sbBits.ToString();
            if (out2bits.Length % 8 != 0) // 要補0
            {
                out2bits = "00000000" + out2bits;
                out2bits = out2bits.Substring(8 - out2bits.Length % 8, out2bits.Length - out2bits.Length % 8);
            }
            return out2bits;
        }
    }
    #endregion

}
