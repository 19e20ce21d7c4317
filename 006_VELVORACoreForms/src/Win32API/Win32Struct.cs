/*
 * Managed mirrors of Win32 structures plus a native callback signature; field order follows the
 * native layouts, and C# structs are laid out sequentially by default.
 */
using System;
using System.Runtime.InteropServices;
using DevExpress.Skins;

#region Win32API-Structs

namespace VELVORA.Core.Forms.Win32API
{
    #region BITMAP struct

    public struct BITMAP
    {
        public Int32 bmType;
        public Int32 bmWidth;
        public Int32 bmHeight;
        public Int32 bmWidthBytes;
        public Int16 bmPlanes;
        public Int16 bmBitsPixel;
        public IntPtr bmBits;
    }

    #endregion

    /// <summary>
    /// Native callback receiving a window handle, a message code and two pointer-sized values.
    /// </summary>
    internal delegate int BrowseCallBackProc(IntPtr hwnd, int msg, IntPtr lp, IntPtr wp);

    [StructLayout(LayoutKind.Sequential)]
    internal struct BrowseInfo // BROWSEINFO
    {
        public IntPtr hwndOwner;
        public IntPtr pidlRoot;
        /// <summary>
        /// LPTStr marshals these strings in the platform's default character width.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string displayName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string title;
        public int flags;
        /// <summary>
        /// Marshaled as a native function pointer; the delegate must stay referenced while native
        /// code can call it.
        /// </summary>
        [MarshalAs(UnmanagedType.FunctionPtr)]
        public BrowseCallBackProc callback;
        public IntPtr lparam;
        public int iImage;
    }

    #region CREATESTRUCT struct

    public struct CREATESTRUCT
    {
        IntPtr lpCreateParams;
        IntPtr hInstance;
        IntPtr hMenu;
        IntPtr hwndParent;
        int cy;
        int cx;
        int y;
        int x;
        int style;
        string lpszName;
        string lpszClass;
        uint dwExStyle;
    }

    #endregion

    #region DLLVERSIONINFO struct

    public struct DLLVERSIONINFO
    {
        /// <summary>
        /// Native callers read cbSize to learn the structure's size.
        /// </summary>
        public int cbSize;
        public int dwMajorVersion;
        public int dwMinorVersion;
        public int dwBuildNumber;
        public int dwPlatformID;
    }

    #endregion

    #region HD_HITTESTINFO struct

    public struct HD_HITTESTINFO
    {
        public POINT pt;
        /// <summary>
        /// Receives HeaderControlHitTestFlags bits; iItem receives the hit item's index.
        /// </summary>
        public uint flags;
        public int iItem;
    }

    #endregion

}

#endregion
