/*
 * Holds one set of lock parameters as settable properties with no logic between them: volume,
 * auto-lock and holiday as text, and lock time and lock type as integers.
 */
namespace CommonFunction
{
   public class clLockParameter
    {
        /// <summary>
        /// The string fields have no initialiser, so they read null until set, while the int fields
        /// read 0.
        /// </summary>
        private string _paraVolume;
        public string ParaVolume
        {
            get { return _paraVolume; }
            set { _paraVolume = value; }
        }

        private string _paraAutolock;
        public string ParaAutolock
        {
            get { return _paraAutolock; }
            set { _paraAutolock = value; }
        }

        private string _paraHoliday;
        public string ParaHoliday
        {
            get { return _paraHoliday; }
            set { _paraHoliday = value; }
        }

        private int _paraLocktime;
        public int ParaLocktime
        {
            get { return _paraLocktime; }
            set { _paraLocktime = value; }
        }

        private int _locktype;
        public int Locktype
        {
            get { return _locktype; }
            set { _locktype = value; }
        }


    }
}
