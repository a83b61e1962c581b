/*
 * A plain data holder for one card record: five read/write properties, each storing and returning
 * its own backing field with no checks, so null or empty strings and any status number pass
 * through unchanged.
 */
using System.Windows.Forms;

namespace CommLibrary
{
    public class CLegalCard_RAC960
    {
        private string mCardNo;
        public string CardNo
        {
            set
            {
                mCardNo = value;
            }
            get
            {
                return mCardNo;
            }
        }

        /// <summary>
        /// The password is kept exactly as given, in a plain string field, with nothing done to it
        /// on set or get.
        /// </summary>
        private string mPassword;
        public string Password
        {
            set
            {
                mPassword = value;
            }
            get
            {
                return mPassword;
            }
        }

        /// <summary>
        /// Status is a bare int; nothing in this class limits its range or meaning.
        /// </summary>
        private int mStatus;
        public int Status
        {
            set
            {
                mStatus = value;
            }
            get
            {
                return mStatus;
            }
        }

        private string mUserName;
        public string UserName
        {
            set
            {
                mUserName = value;
            }
            get
            {
                return mUserName;
            }
        }

        private string mEmp_No;
        public string Emp_No
        {
            set
            {
                mEmp_No = value;
            }
            get
            {
                return mEmp_No;
            }
        }
    }

}
