/*
 * Holds a bitwise CRC step and a helper that fills an array with fresh instances.
 */
using System;

using System.Windows.Forms;

namespace CommonFunction
{ 
    public class clLockEncrypt
    {
        /// <summary>
        /// Folds one byte into the running value: XORs it in, then shifts right eight times, XORing
        /// 0x8408 whenever the bit shifted out was set; the result is passed back as crc for the
        /// next byte.
        /// </summary>
        uint CRCByte(uint crc, byte udata)
        {
            uint i;
            crc ^= udata;
            for (i = 0; i < 8; i++)
            {
                UInt32 chk; chk = crc;
                crc >>= 1;
                if ((chk & 1) != 0)
                    crc ^= 0x8408;
            }
            return crc;
        }

        internal static class Arrays
        {
            /// <summary>
            /// Unlike new T[length], which leaves reference-type slots null, every slot gets its
            /// own new T().
            /// </summary>
            internal static T[] InitializeWithDefaultInstances<T>(Int32 length) where T : new()
            {
                T[] array = new T[length];
                for (int i = 0; i < length; i++)
                {
                    array[i] = new T();
                }
                return array;
            }
        }
    }
}
