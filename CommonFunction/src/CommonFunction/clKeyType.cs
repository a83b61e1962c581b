/*
 * Turns a numeric key type code into a display name looked up through
 * clSelleVelInfo.TryGetLangValue, passing the same key name as both arguments.
 */
namespace CommonFunction
{
    public static class clKeyType
    {
        /// <summary>
        /// 取得鑰匙類型名稱
        /// </summary>
        public static string doGetKeyName(int ikeytype)
        {
            string strKeyname="";
            // Recognised codes are 1, 2, 3, 17, 33 and 49. The names do not follow code order:
            // code 2 reads KeyType04 and code 3 reads KeyType02. Any other code, including 0 or a
            // negative value, matches no case and returns an empty string.
            switch (ikeytype)
            {
                case 1:
                    strKeyname = MeldeLio.clSelleVelInfo.TryGetLangValue("KeyType01", "KeyType01");
                    break;
                case 2:
                    strKeyname = MeldeLio.clSelleVelInfo.TryGetLangValue("KeyType04", "KeyType04");
                    break;
                case 3:
                    strKeyname = MeldeLio.clSelleVelInfo.TryGetLangValue("KeyType02", "KeyType02");
                    break;
                case 17:
                    strKeyname = MeldeLio.clSelleVelInfo.TryGetLangValue("KeyType03", "KeyType03");
                    break;
                case 33:
                    strKeyname = MeldeLio.clSelleVelInfo.TryGetLangValue("KeyType05", "KeyType05");
                    break;
                case 49:
                    strKeyname = MeldeLio.clSelleVelInfo.TryGetLangValue("KeyType06", "KeyType06");
                    break;

            }
            return strKeyname;
        }
    }
}
