/*
 * COM import of the IMalloc allocator interface by its interface id. PreserveSig keeps raw native
 * return values instead of turning HRESULTs into exceptions, and sizes travel as IntPtr to match
 * pointer width.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;

#endregion

namespace VELVORA.Core.Forms.Win32API
{
    [ComImport, Guid("00000002-0000-0000-C000-000000000046"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    interface IMalloc
    {
        [PreserveSig]
        IntPtr Alloc(IntPtr cb);
        [PreserveSig]
        IntPtr Realloc(IntPtr pv, IntPtr cb);
        [PreserveSig]
        void Free(IntPtr pv);
        [PreserveSig]
        IntPtr GetSize(IntPtr pv);
        [PreserveSig]
        int DidAlloc(IntPtr pv);
        [PreserveSig]
        void HeapMinimize();
    }
}
