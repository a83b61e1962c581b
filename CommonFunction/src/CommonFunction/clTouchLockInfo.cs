/*
 * Carries four groups of key, name and numeric id, for zone, suite, unit and public, plus a lock
 * type and a lock key. They are plain settable properties with no logic linking them. Every field
 * starts as an empty string or zero, so reading an unset property never yields null.
 */
namespace CommonFunction
{
    public class clTouchLockInfo
    {
        /// <summary>
        /// Zone group; the key, name and id are independent and nothing keeps them consistent with
        /// each other.
        /// </summary>
        private string _zonekey="";

         public string Zonekey
        {
            get { return _zonekey; }
            set { _zonekey = value; }
        }

        private string _zonename="";

        public string Zonename
        {
            get { return _zonename; }
            set { _zonename = value; }
        }

        private int _zoneid = 0;

        public int Zoneid
        {
            get { return _zoneid; }
            set { _zoneid = value; }
        }

        /// <summary>
        /// Suite group, stored the same way as the zone group: a string key, a string name and an
        /// int id.
        /// </summary>
        private string _suitekey="";

        public string Suitekey
        {
            get { return _suitekey; }
            set { _suitekey = value; }
        }

        private string _suitename="";

        public string Suitename
        {
            get { return _suitename; }
            set { _suitename = value; }
        }

        private int _suitid = 0;

        public int Suitid
        {
            get { return _suitid; }
            set { _suitid = value; }
        }

        /// <summary>
        /// Unit group, with the same key, name and id layout as the zone and suite groups.
        /// </summary>
        private string _unitkey="";

        public string Unitkey
        {
            get { return _unitkey; }
            set { _unitkey = value; }
        }

        private string _unitname="";

        public string Unitname
        {
            get { return _unitname; }
            set { _unitname = value; }
        }

        private int _unitid = 0;

        public int Unitid
        {
            get { return _unitid; }
            set { _unitid = value; }
        }

        /// <summary>
        /// Public group; it declares its name before its key, which has no effect on how the
        /// properties behave.
        /// </summary>
        private string _publicname="";

        public string Publicname
        {
            get { return _publicname; }
            set { _publicname = value; }
        }

        private string _publickey="";

        public string Publickey
        {
            get { return _publickey; }
            set { _publickey = value; }
        }

        private int _publicid = 0;

        public int Publicid
        {
            get { return _publicid; }
            set { _publicid = value; }
        }

        /// <summary>
        /// Lock type is stored as a plain int with no range check, so any value set is kept as
        /// given.
        /// </summary>
        private int _locktype = 0;

        public int Locktype
        {
            get { return _locktype; }
            set { _locktype = value; }
        }

        /// <summary>
        /// Lock key is a string like the group keys and starts empty until assigned.
        /// </summary>
        private string _lockpkey="";

        public string Lockpkey
        {
            get { return _lockpkey; }
            set { _lockpkey = value; }
        }
        
        

    }
}
