/*
 * Declares two empty classes, clTouchTimeInfo and clTouchRecordInfo, with no members.
 */
using System.Runtime.CompilerServices;

namespace CommonFunction
{
    public class clTouchTimeInfo
    {
    }

    public class clTouchRecordInfo
    {
    }
}
