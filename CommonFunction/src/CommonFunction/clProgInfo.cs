/*
 * Holds a program's id, name, description and home as four string properties with no logic between
 * them.
 */
namespace CommonFunction
{
    public class clProgInfo
    {
        /// <summary>
        /// None of these fields is initialised, so each property returns null until it is assigned.
        /// </summary>
        private string _progid;
        public string Progid
        {
            get { return _progid; }
            set { _progid = value; }
        }

        private string _progName;
        public string ProgName
        {
            get { return _progName; }
            set { _progName = value; }
        }

        private string _progDesc;
        public string ProgDesc
        {
            get { return _progDesc; }
            set { _progDesc = value; }
        }

        private string _progHome;
        public string ProgHome
        {
            get { return _progHome; }
            set { _progHome = value; }
        }
    }
}
