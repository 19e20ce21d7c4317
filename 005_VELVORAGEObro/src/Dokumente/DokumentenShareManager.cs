/*
 * Shows the Windows share dialog for a set of files, attached to the application's main window,
 * through the DataTransferManager interop interface. A lazily created singleton keeps the manager,
 * the window handle and the pending files between calls. ShowShareUI stores the files and opens
 * the dialog. When Windows then raises DataRequested, the stored files go into the data package
 * and the pending list is cleared.
 */
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Storage;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentenShareManager : IDokumentenShareManager
    {
        /// <summary>
        /// Passed by reference as the interface id to GetForWindow.
        /// </summary>
        private const string DataTransferManagerGuid = "a5caee9b-8708-49d1-8d36-67d25a8da00c";
        private IDataTransferManagerInterOp dataTransferManagerInterop;
        private IntPtr windowHandle;
        private DataTransferManager dataTransferManager;
        private static IDokumentenShareManager instance;
        /// <summary>
        /// Files waiting for the next DataRequested event; null once they have been handed over.
        /// </summary>
        private StorageFile[] shareFiles;

        /// <summary>
        /// Creates the instance on first access and returns that same instance afterwards.
        /// </summary>
        public static IDokumentenShareManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DokumentenShareManager();
                }
                return instance;
            }
        }

        public void ShowShareUI(string[] filePaths)
        {
            // Each path is resolved to a StorageFile by blocking on the asynchronous call. An
            // empty path array opens no dialog.
            var files = filePaths
                .Select(filePath => StorageFile.GetFileFromPathAsync(filePath).AsTask().Result)
                .ToArray();
            if (files.Length > 0)
            {
                ShowShareUI(files);
            }
        }
        public void ShowShareUI(StorageFile[] shareFiles)
        {
            this.shareFiles = shareFiles;
            // The manager and window handle are set up on the first call only. Later calls reuse
            // the handle of the main form read at that time.
            if (dataTransferManager == null)
            {
                windowHandle = GEObüroMain.gbform.Handle;
                CreateDataTransferManager();
            }
            dataTransferManagerInterop.ShowShareUIForWindow(windowHandle);
        }

        private void CreateDataTransferManager()
        {
            var factory = WindowsRuntimeMarshal.GetActivationFactory(typeof(DataTransferManager));
            dataTransferManagerInterop = (IDataTransferManagerInterOp)factory;
            var guid = new Guid(DataTransferManagerGuid);
            dataTransferManagerInterop.GetForWindow(windowHandle, ref guid, out dataTransferManager);
            WindowsRuntimeMarshal.AddEventHandler<TypedEventHandler<DataTransferManager, DataRequestedEventArgs>>(new Func<TypedEventHandler<DataTransferManager, DataRequestedEventArgs>, System.Runtime.InteropServices.WindowsRuntime.EventRegistrationToken>(dataTransferManager.add_DataRequested), new Action<System.Runtime.InteropServices.WindowsRuntime.EventRegistrationToken>(dataTransferManager.remove_DataRequested), (DataTransferManager _, DataRequestedEventArgs e) => DataRequested(e));
        }

        /// <summary>
        /// Fills the request only if files are pending. Clearing them afterwards means a later
        /// request with no new ShowShareUI call gets an empty package.
        /// </summary>
        private void DataRequested(DataRequestedEventArgs e)
        {
            if (shareFiles != null)
            {
                DataPackage requestData = e.Request.Data;

                requestData.Properties.Title = "Datei Teilen";
                requestData.Properties.Description = GetFileDescription();
                requestData.SetStorageItems(shareFiles);
                shareFiles = null;
            }
        }

        /// <summary>
        /// Example: three files, the first named a.pdf, give "Datei a.pdf und 2 weitere teilen.";
        /// one file gives "Datei a.pdf teilen.".
        /// </summary>
        private string GetFileDescription()
        {
            var description = "Datei " + shareFiles[0].Name;
            if (shareFiles.Length > 1)
            {
                description += String.Format(" und {0} weitere", shareFiles.Length - 1);
            }
            description += " teilen.";
            return description;
        }
    }

}
