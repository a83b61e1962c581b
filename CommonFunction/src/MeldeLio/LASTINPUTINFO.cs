/*
 * Two-field struct matching the Win32 LASTINPUTINFO layout: size and last-input tick.
 */
namespace MeldeLio
{
    struct LASTINPUTINFO
    {
        public uint cbSize;
        public uint dwTime;
    }
}
