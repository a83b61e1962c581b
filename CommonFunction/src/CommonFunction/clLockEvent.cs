/*
 * Carries one decoded lock event as a mutable record. Each property reads and writes its own
 * private field directly, with no checks, so values set by the decoder come back unchanged and
 * unset ones stay null, 0 or DateTime.MinValue.
 */
namespace CommonFunction
{
    /// <summary>
    /// A lock event record (27 bytes) as clEvents.doDecodeLockEvent decodes it.
    /// </summary>
    public class clLockEvent
    {
        private string _locktype;
        public string Locktype
        {
            get { return _locktype; }
            set { _locktype = value; }
        }

        private string _lockgroup;
        public string Lockgroup
        {
            get { return _lockgroup; }
            set { _lockgroup = value; }
        }

        /// <summary>
        /// Lockid is numeric, while type, group, MAC and UID are all kept as strings.
        /// </summary>
        private int _lockid;
        public int Lockid
        {
            get { return _lockid; }
            set { _lockid = value; }
        }

        private string _lockmac;
        public string Lockmac
        {
            get { return _lockmac; }
            set { _lockmac = value; }
        }

        private string _lockuid;
        public string Lockuid
        {
            get { return _lockuid; }
            set { _lockuid = value; }
        }

        /// <summary>
        /// Swipe time of the event; as a DateTime it defaults to DateTime.MinValue and is never
        /// null.
        /// </summary>
        private System.DateTime _lockswiptime;
        public System.DateTime Lockswiptime
        {
            get { return _lockswiptime; }
            set { _lockswiptime = value; }
        }

        private string _lockeventcode;
        public string Lockeventcode
        {
            get { return _lockeventcode; }
            set { _lockeventcode = value; }
        }

        private string _lockeventname;
        public string Lockeventname
        {
            get { return _lockeventname; }
            set { _lockeventname = value; }
        }
    }
}
