/*
 * Holds application-wide settings as static fields: language and config paths, the logged-in user,
 * fixed size limits, flags, display formats and SQL text for loading locks. The lock query unions
 * zone, suite and unit rows tagged '1', '2' and '3', filling columns that do not apply with blanks
 * or zeros so all three parts share one column list. Public-area locks use a separate query tagged
 * '4'. All values are shared by every caller, and most strings start empty. TryGetLangValue reads
 * the language table, which clEvents uses to name events.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace MeldeLio
{
    public static class clSelleVelInfo
    {
        //界面参数控制
        public static bool bShowFullParameter = false;

        //语言设定
        public static string StrLanguage = string.Empty;
        /// <summary>
        /// These paths start empty and must be set before any code reads them.
        /// </summary>
        public static string strXMLLangPath = string.Empty;
        public static string strXMLConfigPath = string.Empty;

        //登陆参数
        public static string strLoginUser = string.Empty;
        public static string strLoginUserName = string.Empty;
        public static string strLoginRole = string.Empty;
        public static string strSystemStatus = string.Empty;

        /////////////////////////////////////////////////////
        public static readonly int imaxzone = 50;  //ゾーン数
        public static readonly int imaxsuite = 1000;  //スイート数
        public static readonly int imaxunit = 10000;  //ユニット数
        public static readonly int imaxpublic = 255; //公共区画数

        public static readonly int idatalength20 = 20;
        public static readonly int idatalength15 = 15;

        /// <summary>
        /// フオーム起動権。LOGIN許可:SYS00:LOGIN
        /// </summary>
        // 参照で使用、変更しないで下さい。bool型ではありません。
        public static string strUserProg = string.Empty;

        public static int iItemCopies = 0;

        
        public static string strMDBFile = string.Empty;



        #region ログ出力
        /// <summary>
        /// ログ出力フラグ
        /// </summary>
        public static bool bDebugMode = true;
        /// <summary>応用的基底ﾃﾞｨﾚｸﾄﾘ</summary>
        public static string strAppBaseDir = string.Empty;



        #region DB情報

        public static string connectstringlog = string.Empty;
        #endregion

        #endregion

        /// <summary>
        /// Maps language keys to display text; it starts empty, so lookups return their defaults
        /// until it is filled.
        /// </summary>
        public static Dictionary<string, string> dicLang = new Dictionary<string, string>();
        /// <summary>
        /// Returns the text for sInLangKey, or sdefault when the key is absent; a null key makes
        /// the Dictionary throw.
        /// </summary>
        public static string TryGetLangValue(string sInLangKey, string sdefault)
        {
            string sValue = "";
            if( dicLang.TryGetValue(sInLangKey, out sValue))
            {
                return sValue;
            }
            return sdefault;
        }


        /// <summary>
        /// Starts empty; nothing in this class fills it.
        /// </summary>
        public static Dictionary<string, string> dicKeyType = new Dictionary<string, string>();


        //加密标志
        public static bool bActiveEncrypt = true; 
        public static string sProjectCode = ""; //项目编码
        
        public static bool bAutoDetectCom = true;
        //1:LockType|4:suitekey|3:suiteid|4:zonekey|3:zoneid|4:unitkey|3:unitid|
        //LockName|Mac|Perivate|UID|CardType_0|IsBlock_0|LockIP_0|Channel_0
        public static string sqlQueryAllLock = 
            @"SELECT '1' as LockType,TouchZone.lockpkey,TouchZone.lockfullname, TouchZone.lockpkey as pkey, TouchZone.zonekey, TouchZone.zonename, TouchZone.zoneid,  '' as suitekey, '' as suitename, 0 as suiteid,'' as unitkey, '' as unitname, 0 as unitid,TouchZone.isLock,TouchZone.Param_Volume,TouchZone.Param_AutoLock,TouchZone.Param_LockTime,TouchZone.Param_Holiday
FROM TouchZone where TouchZone.isDelete='N'
UNION
SELECT '2' as LockType,s.lockpkey,s.lockfullname, s.lockpkey as pkey, s.zonekey, (select b.zonename from touchzone b where b.zonekey=s.zonekey) as zonename,  (select c.zoneid from touchzone c where c.zonekey=s.zonekey) as zoneid, s.suitekey, s.suitename, s.suiteid,'' as unitkey, '' as unitname, 0 as unitid, 'Y' as isLock,s.Param_Volume,s.Param_AutoLock,s.Param_LockTime,s.Param_Holiday
FROM  Suite s where s.isDelete='N'
UNION
SELECT '3' as LockType,u.lockpkey, u.lockfullname, u.lockpkey as pkey, u.zonekey, (select c.zonename from touchzone c where c.zonekey=u.zonekey) as zonename,  (select d.zoneid from touchzone d where d.zonekey=u.zonekey) as zoneid, (select e.suitekey from suite e where e.suitekey=u.suitekey) as suitekey,   (select f.suitename from suite f where f.suitekey=u.suitekey) as suitename,   (select g.suiteid from suite g where g.suitekey=u.suitekey) as suiteid, u.unitkey, u.unitname, u.unitid, 'Y' as isLock,u.Param_Volume,u.Param_AutoLock,u.Param_LockTime,u.Param_Holiday
FROM  Unit u where u.isDelete='N'";

        // 1:LockType|5:comkey|6:comid|
        // lockfullname|Name|ID|MAC|PRIVATE|UID|Volume|AutoLock|LockTime|Holiday|TimeTable
        public static string sqlQueryPublicLock = @"SELECT '4' as LockType,lockfullname,  commonname, commonid, lockpkey, lockpkey as pkey,Param_Volume,Param_AutoLock,Param_LockTime,Param_Holiday, timetablepkey
FROM CommonArea where isDelete='N'";

        public static int iForm600Width = 600;
        public static int iForm600Height = 400;

        public static int iForm800Width = 800;
        public static int iForm800Height = 600;

        /// <summary>
        /// Format strings for string.Format; the escaped slashes give a literal '/' whatever the
        /// culture's date separator is.
        /// </summary>
        public static string sDateTimeFormat = @"{0:yyyy\/MM\/dd HH:mm:ss}";
        public static string sDateFormat = @"{0:yyyy\/MM\/dd}";
        public static int iAutoLockSlowTime = 20; //自动锁滞后时间
        /// <summary>
        /// Holds five null entries until they are assigned.
        /// </summary>
        public static string[] sLockStatus = new string[5];
        public static bool bDebugConsole = false;
        public static bool bDisplayR = false;
    }  

}
