using System;
using System.Runtime.InteropServices;
using Windows.ApplicationModel.DataTransfer;

namespace VELVORA.GEObüro.Dokumente
{
    /// <summary>
    /// The interop interface of the Windows share dialog, through which a desktop window (by its
    /// handle) gets its DataTransferManager and opens the dialog.
    /// </summary>
    [ComImport]
    [Guid("3A3DCD6C-3EAB-43DC-BCDE-45671CE800C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDataTransferManagerInterOp
    {
        void GetForWindow([In] IntPtr appWindow, [In] ref Guid riid, [Out] out DataTransferManager dataTransferManager);

        void ShowShareUIForWindow(IntPtr appWindow);
    }
}
