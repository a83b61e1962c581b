/*
 * Defines a delegate type for handlers that receive an integer hot key ID.
 */
using System.Windows.Forms;

namespace CommonFunction
{
    public delegate void HotkeyEventHandler(int HotKeyID);
}
