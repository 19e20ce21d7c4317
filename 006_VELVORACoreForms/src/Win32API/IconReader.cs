/*
 * Asks the Windows shell through SHGetFileInfo for the icon of a file, or for the icon of its type
 * when the file does not exist, and hands back a managed copy after freeing the shell's icon
 * handle. When shell32 or its entry point cannot be loaded, the icon associated with an existing
 * file is used instead. GetFileTypeImage turns a bare extension into a name and returns the small
 * icon as a bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// The icons the Windows shell shows for files and file types.
    /// </summary>
    public static class IconReader
    {
        public enum IconSize
        {
            Large = 0,
            Small = 1,
        }

        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_LINKOVERLAY = 0x8000;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The icon of a file, or of its type when no such file exists; null when the shell gives
        /// none.
        /// </summary>
        public static Icon GetFileIcon(string name, IconSize size, bool linkOverlay = false)
        {
            var flags = SHGFI_ICON | (size == IconSize.Small ? SHGFI_SMALLICON : SHGFI_LARGEICON) | (linkOverlay ? SHGFI_LINKOVERLAY : 0);
            if (!File.Exists(name))
            {
                // For a missing file the shell answers from the name and the normal file attribute
                // alone, without reading the file.
                flags |= SHGFI_USEFILEATTRIBUTES;
            }
            var info = new SHFILEINFO();
            try
            {
                SHGetFileInfo(name, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return File.Exists(name) ? Icon.ExtractAssociatedIcon(name) : null;
            }
            // The return value of SHGetFileInfo is not checked; an empty handle means the shell
            // gave no icon.
            if (info.hIcon == IntPtr.Zero)
            {
                return null;
            }
            // Icon.FromHandle does not own the handle, so the clone is taken before DestroyIcon
            // frees it.
            var icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }

        /// <summary>
        /// The small icon of a file name or extension as an image.
        /// </summary>
        public static Image GetFileTypeImage(string fileNameOrExtension, bool linkOverlay)
        {
            // "pdf" becomes ".pdf", while any name that contains a dot, such as "a.b", is passed
            // on as it is.
            var name = fileNameOrExtension.Contains(".") ? fileNameOrExtension : "." + fileNameOrExtension;
            return GetFileIcon(name, IconSize.Small, linkOverlay)?.ToBitmap();
        }
    }
}
