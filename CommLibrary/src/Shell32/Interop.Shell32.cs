using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Permissions;

namespace Shell32
{
    /// <summary>
    /// Declares only the two members used, with their dispatch ids, so calls bind to the Shell
    /// Folder COM interface; the _VtblGap entries stand for the members skipped before each, so
    /// both keep their vtable slots.
    /// </summary>
    [ComImport, Guid("BBCBDE60-C3FF-11CE-8350-444553540000"), DefaultMember("Title"), TypeIdentifier]
    public interface Folder
    {
        void _VtblGap1_5();
        [DispId(0x60020005)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItem ParseName([In, MarshalAs(UnmanagedType.BStr)] string bName);
        void _VtblGap2_3();
        [DispId(0x60020009)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDetailsOf([In, MarshalAs(UnmanagedType.Struct)] object vItem, [In] int iColumn);
    }

    [ComImport, Guid("FAC32C80-CBE4-11CE-8350-444553540000"), TypeIdentifier]
    public interface FolderItem
    {
    }
}
