/*
 * Holds one app event as plain get/set properties over private fields, with no validation or
 * conversion, so whatever a decoder assigns comes back unchanged. Until set, the strings are null,
 * appLockid is 0 and appLockoptime is DateTime.MinValue.
 */
namespace CommonFunction
{
    /// <summary>
    /// An app event record (20 bytes) as clEvents.doDecodeAPPEvent decodes it.
    /// </summary>
    public class clAppEvent
    {
        private string _appLocktype;
        public string appLocktype
        {
            get { return _appLocktype; }
            set { _appLocktype = value; }
        }

        private string _appLockgroup;
        public string appLockgroup
        {
            get { return _appLockgroup; }
            set { _appLockgroup = value; }
        }

        /// <summary>
        /// Kept as an int, unlike the other identifying fields, which are strings.
        /// </summary>
        private int _appLockid;
        public int appLockid
        {
            get { return _appLockid; }
            set { _appLockid = value; }
        }

        private string _appLockmac;
        public string appLockmac
        {
            get { return _appLockmac; }
            set { _appLockmac = value; }
        }

        /// <summary>
        /// As a DateTime it can never be null; a record whose time was never assigned reports
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime _appLockoptime;
        public System.DateTime appLockoptime
        {
            get { return _appLockoptime; }
            set { _appLockoptime = value; }
        }

        private string _appLockeventcode;
        public string appLockeventcode
        {
            get { return _appLockeventcode; }
            set { _appLockeventcode = value; }
        }

        private string _appLockeventname;
        public string appLockeventname
        {
            get { return _appLockeventname; }
            set { _appLockeventname = value; }
        }

        private string _appLockstatus;
        public string appLockstatus
        {
            get { return _appLockstatus; }
            set { _appLockstatus = value; }
        }
    }
}
