/*
 * Static fields hold the current user's ID, name, last login, last program and authorised program
 * IDs process-wide; ApproveProgId starts null.
 */
using System.Collections.Generic;

namespace CommonFunction
{
    public static class clUserInfo
    {
        public static string UserId;                //系统用户
        public static string UserName;              //用户姓名   
        public static string LastLoginTime;         //最后登录时间
        public static string LastUseProgramId;      //上一如登录程序ID
        public static List<string> ApproveProgId;   //受授权的主程序ID
    }
}
