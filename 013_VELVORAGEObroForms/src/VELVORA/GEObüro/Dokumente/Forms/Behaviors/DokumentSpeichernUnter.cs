/*
 * Copies stored documents into a folder, giving each the file name kept in the repository and
 * picking a free name when that one is taken. The command from CreateCommand asks for a folder
 * with a FolderBrowserDialog and saves every selected #Dokument id there. The public SaveAs
 * overloads do the same for a given folder and return the written paths. Errors are reported
 * through the user communicator when one is set, otherwise rethrown.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data;
using VELVORA.Ressource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors
{
    public class DokumentSpeichernUnter {
        public static string Text => "Speichern unter ...";

        public static Bitmap Icon => Icons16.Save_16x16;

        private readonly IDokumentenManagement dokumentenManagement;
        private readonly IUserCommunicator userCommunicator;

        public DokumentSpeichernUnter(IDokumentenManagement dokumentenManagement, IUserCommunicator userCommunicator) {
            this.userCommunicator = userCommunicator;
            this.dokumentenManagement = dokumentenManagement;
        }

        /// <summary>
        /// Returns null when the dialog is closed without OK, which makes SaveAs stop before any
        /// file is touched.
        /// </summary>
        private string GetFolderPathOrNull() {
            using(FolderBrowserDialog folderDialog = new FolderBrowserDialog()) {
                if(folderDialog.ShowDialog() == DialogResult.OK) {
                    return folderDialog.SelectedPath;
                }
                return null;
            }
        }

        private void SaveAs(int[] ids) {
            string folderPath = GetFolderPathOrNull();
            if(folderPath == null)
                return;
            SaveAs(ids, folderPath);
        }

        /// <summary>
        /// Returns one entry per id, in input order; a document that could not be saved contributes
        /// null, so callers must expect null entries.
        /// </summary>
        public IEnumerable<string> SaveAs(int[] ids, string folderPath, string bemerkung = null) {
            List<string> result = new List<string>();
            foreach(var id in ids) {
                string s = SaveAs(id, folderPath, bemerkung);
                result.Add(s);
            }
            return result;
        }

        /// <summary>
        /// The source path depends on bemerkung, which is passed on to GetDokumentFilePath, while
        /// the target name comes from the repository.
        /// </summary>
        public string SaveAs(int docId, string folderPath, string bemerkung = null) {
            try {
                string fileName = GetFileName(docId);
                string filePath = GetFilePath(docId, bemerkung);
                if(ExistFile(filePath)) {
                    return CopyToFolderPath(folderPath, fileName, filePath);
                }
                // A missing or blank source path throws here, so it ends in the catch below like
                // any other failure.
                ShowErrorThatFileDoesNotExist(filePath);
            }
            catch(Exception e) {
                // Without a communicator the exception propagates to the caller; with one, the
                // user sees the error and null is returned.
                if(userCommunicator == null)
                    throw;

                userCommunicator?.Error(Text, $"Beim Speichern des Dokuments mit der ID {docId} ist ein Fehler aufgetreten.", e);
            }
            return null;
        }

        private void ShowErrorThatFileDoesNotExist(string filePath) {
            throw new Exception($"Auf die Datei '{filePath}' konnte nicht zugegriffen werden.");
        }

        private string CopyToFolderPath(string folderPath, string fileName, string filePath) {
            string targetFilePath = GetTargetFilePath(folderPath, fileName);
            CopyFile(filePath, targetFilePath);
            return targetFilePath;
        }

        private void CopyFile(string filePath, string saveFile) {
            File.Copy(filePath, saveFile, true);
        }

        private string GetTargetFilePath(string folderPath, string fileName) {
            string saveFile = GetSaveFile(folderPath, fileName);
            saveFile = FindNextAvailableFileName(folderPath, saveFile);
            return saveFile;
        }

        private string GetSaveFile(string folderPath, string fileName) {
            return Path.Combine(folderPath, fileName);
        }

        private bool ExistFile(string filePath) {
            // Null, empty or whitespace paths count as missing without touching the file system.
            return !string.IsNullOrWhiteSpace(filePath) && File.Exists(filePath);
        }

        private string GetFilePath(int docId, string bemerkung) {
            return dokumentenManagement.GetDokumentFilePath(docId, true, false, bemerkung);
        }

        private string GetFileName(int docId) {
            return dokumentenManagement.DokumentRepository.GetFileNameFor(docId);
        }

        /// <summary>
        /// Numbering starts at (2): if Brief.pdf exists, Brief(2).pdf is tried, then Brief(3).pdf,
        /// until a free name is found. A name that is not yet taken is returned unchanged.
        /// </summary>
        private string FindNextAvailableFileName(string folder, string saveFile) {
            int index = 1;
            string extension = Path.GetExtension(saveFile);
            string nameWOExtension = Path.GetFileNameWithoutExtension(saveFile);
            while(File.Exists(saveFile)) {
                index++;
                saveFile = Path.Combine(folder, $"{nameWOExtension}({index}){extension}");
            }
            return saveFile;
        }

        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentenManagement management) {
            // A communicator is always supplied here, so errors from the command are shown to the
            // user rather than thrown.
            var command = new DokumentSpeichernUnter(management, CoreFactory.CreateUserCommunicator(null));

            return new DefaultCommand(o => {
                int[] docIds = RowSelection.GetSelectedValues<int>(o, selection, "#Dokument");
                command.SaveAs(docIds);
            }, o => canExecute() && RowSelection.ExistValues(o, selection, "#Dokument"));
        }
    }
}
