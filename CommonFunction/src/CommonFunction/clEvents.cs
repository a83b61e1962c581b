/*
 * Decodes fixed-length binary event records from locks and from the app into event objects. Each
 * method turns the bytes into a hex string and cuts fields off its front in a fixed order,
 * swapping the two bytes of each 16-bit field. Event names come from the language table in
 * clSelleVelInfo, so that table should be loaded before decoding. A record of the wrong length
 * gives null.
 */
using System;
using CommLibrary;
using System.Windows.Forms;

namespace CommonFunction
{
    public  class clEvents
    {
        #region LockEvent 
        public clLockEvent doDecodeLockEvent(byte[] bData)
        {
            clLockEvent lockEvents = new clLockEvent();
            // 27 bytes: type 2, group 2, id 2, MAC 6, UID 8, time 6, event code 1. The offsets
            // below count two hex characters per byte.
            if (bData.Length == 27)
            {
                string sData = CommMsg.Bytes2HexStr(bData, false);
                lockEvents.Locktype = sData.Substring(2, 2) + sData.Substring(0, 2);
                sData = sData.Substring(4);
                lockEvents.Lockgroup = sData.Substring(2, 2) + sData.Substring(0, 2);
                sData = sData.Substring(4);
                // Example: id bytes 34 12 give "3412", swapped to "1234", which parses as hex to
                // 4660.
                lockEvents.Lockid = Convert.ToInt32(sData.Substring(2, 2) + sData.Substring(0, 2),16);
                sData = sData.Substring(4);
                lockEvents.Lockmac = sData.Substring(0, 12);
                sData = sData.Substring(12);
                lockEvents.Lockuid = sData.Substring(0, 16);
                sData = sData.Substring(16);
                // Six bytes read as digits YYMMDDhhmmss become "20YY-MM-DD hh:mm:ss". Non-digit
                // content makes Convert.ToDateTime throw, and nothing here catches it.
                lockEvents.Lockswiptime = Convert.ToDateTime("20" + sData.Substring(0, 2) + "-" + sData.Substring(2, 2) + "-" + sData.Substring(4, 2) + " " +
                    sData.Substring(6, 2) + ":" + sData.Substring(8, 2) + ":" + sData.Substring(10, 2));
                sData = sData.Substring(12);
                lockEvents.Lockeventcode = sData.Substring(0, 2);
                // When the key is missing, the key itself ("LockEvent" plus the code) becomes the
                // name.
                lockEvents.Lockeventname = MeldeLio.clSelleVelInfo.TryGetLangValue("LockEvent" + lockEvents.Lockeventcode, "LockEvent" + lockEvents.Lockeventcode);
            }
            else
            {
                lockEvents = null;
            }
            return lockEvents;
        }
        #endregion

        #region AppEvent
        public clAppEvent doDecodeAPPEvent(byte[] bData)
        {
            clAppEvent appEvents = new clAppEvent();
            // 20 bytes: type 2, group 2, id 2, MAC 6, time 6, event code 1, status 1. Unlike the
            // lock record, there is no UID.
            if (bData.Length == 20)
            {
                string sData = CommMsg.Bytes2HexStr(bData, false);
                appEvents.appLocktype = sData.Substring(2, 2) + sData.Substring(0, 2);
                sData = sData.Substring(4);
                appEvents.appLockgroup = sData.Substring(2, 2) + sData.Substring(0, 2);
                sData = sData.Substring(4);
                appEvents.appLockid = Convert.ToInt32(sData.Substring(2, 2) + sData.Substring(0, 2),16);
                sData = sData.Substring(4);
                appEvents.appLockmac = sData.Substring(0, 12);
                sData = sData.Substring(12);
                appEvents.appLockoptime = Convert.ToDateTime("20" + sData.Substring(0, 2) + "-" + sData.Substring(2, 2) + "-" + sData.Substring(4, 2) + " " +
                    sData.Substring(6, 2) + ":" + sData.Substring(8, 2) + ":" + sData.Substring(10, 2));
                sData = sData.Substring(12);
                appEvents.appLockeventcode = sData.Substring(0, 2);
                appEvents.appLockeventname = MeldeLio.clSelleVelInfo.TryGetLangValue("APPEvent" + appEvents.appLockeventcode, "APPEvent" + appEvents.appLockeventcode);
                appEvents.appLockstatus = sData.Substring(2, 2);
            }
            else
            {
                appEvents = null;
            }
            return appEvents;
        }
        #endregion
    }
}
