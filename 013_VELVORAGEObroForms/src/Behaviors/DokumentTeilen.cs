/*
 * Shares documents through the Windows share UI. For each selected "#Dokument" id it copies the
 * stored file into a per-id folder below the temp directory and wraps the copy as a
 * Windows.Storage StorageFile. All files then go to the share manager in one call. The command is
 * enabled only when the caller's canExecute holds, the selection yields document values and canUwp
 * is true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data;
using Windows.Storage;
using System.Drawing;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class DokumentTeilen
    {
        private readonly IGEObüroParameter geobüroParameter;
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly IDokumentenShareManager shareManager;

        public static string Text => "Teilen";

        public static Bitmap Icon => Icons16.Win10_Share;

        public DokumentTeilen(IDokumentenManagement dokumentenManagement, IGEObüroParameter geobüroParameter, IDokumentenShareManager shareManager)
        {
            this.shareManager = shareManager;
            this.geobüroParameter = geobüroParameter;
            this.dokumentenManagement = dokumentenManagement;
        }

        private void Send(int[] ids)
        {
            var files = new List<StorageFile>();
            foreach (var id in ids)
            {
                // Ids without a file path are skipped, so the share UI may receive fewer files
                // than there are ids.
                var originalFilePath = dokumentenManagement.GetDokumentFilePath(id, false, false, Text);
                if (!string.IsNullOrWhiteSpace(originalFilePath))
                {
                    var newFilePath = GetTargetFilePath(id);
                    // Any older copy is removed first, after clearing its attributes, because
                    // File.Delete fails on a read-only file.
                    DeleteFile(newFilePath);
                    File.Copy(originalFilePath, newFilePath, true);
                    // Blocks until the asynchronous StorageFile lookup has finished.
                    files.Add(StorageFile.GetFileFromPathAsync(newFilePath).AsTask().Result);
                }
            }
            // Nothing is shown when no id yielded a file.
            if (files.Count > 0)
            {
                shareManager.ShowShareUI(files.ToArray());
            }
        }

        private static void DeleteFile(string newFilePath)
        {
            if (File.Exists(newFilePath))
            {
                File.SetAttributes(newFilePath, FileAttributes.Normal);
                File.Delete(newFilePath);
            }
        }

        private string GetTargetFilePath(int id)
        {
            var fileName = dokumentenManagement.DokumentRepository.GetFileNameFor(id);
            var path = Path.Combine(geobüroParameter.TempVerzeichnis, id.ToString());
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(path);
            return Path.Combine(path, fileName);
        }

        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentenManagement dokumentenManagement, IGEObüroParameter parameter, IDokumentenShareManager shareManager, bool canUwp)
        {
            var command = new DokumentTeilen(dokumentenManagement, parameter, shareManager);
            return new DefaultCommand(
                o =>
                {
                    var ids = RowSelection.GetSelectedValues<int>(o, selection, "#Dokument");
                    command.Send(ids);
                },
                o => canExecute() && RowSelection.ExistValues(o, selection, "#Dokument", null) && canUwp);
        }
    }
}
