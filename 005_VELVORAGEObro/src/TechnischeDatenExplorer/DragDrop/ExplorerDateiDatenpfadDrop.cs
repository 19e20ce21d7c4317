/*
 * Copies files dragged in from the Windows Explorer into the folder of a TechnischeDatenpfadNode.
 * CanDrop checks the target type and whether file-drop data is present. Drop reads the dropped
 * path array, copies each file into the node's Pfad and asks before replacing an existing file.
 * Dropped is raised once afterwards, and only if at least one file was copied.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop
{
    using VELVORA.Core.Contracts;
    using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
    using System;
    using System.IO;
    using System.Windows.Forms;

    public class ExplorerDateiDatenpfadDrop : IDrop
    {
        /// <summary>
        /// Value is read only in ShouldOverwrite, so the communicator is only needed once a name
        /// clash occurs.
        /// </summary>
        private readonly Lazy<IUserCommunicator> userCommunicator;

        public event EventHandler Dropped;

        public string DropFormat => DataFormats.FileDrop;

        public Type TargetType => typeof(TechnischeDatenpfadNode);

        public ExplorerDateiDatenpfadDrop(Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
        }

        public bool CanDrop(DragEventArgs dragEventArgs, object target)
        {
            // The type must match exactly, so a subclass of the node type is not accepted; target
            // must not be null, or GetType throws.
            return TargetType.Equals(target.GetType()) && dragEventArgs.Data.GetData(DropFormat) != null;
        }

        public void Drop(DragEventArgs dragEventArgs, object target)
        {
            var filePaths = dragEventArgs.Data.GetData(DropFormat) as string[];
            var node = target as TechnischeDatenpfadNode;
            DropExplorerDateien(filePaths, node.Pfad);
        }

        private void DropExplorerDateien(string[] filePaths, string directory)
        {
            bool dateienHinzugefügt = InsertDateien(filePaths, directory);
            if (dateienHinzugefügt)
            {
                Dropped?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool InsertDateien(string[] filePaths, string directory)
        {
            bool wurdeNeueDateiHinzugefügt = false;
            foreach (var filePath in filePaths)
            {
                // Dropped folders are skipped; only plain files are copied.
                if (Directory.Exists(filePath)) continue;
                var file = new FileInfo(filePath);
                string neuerDateiPfad = filePath;
                string filenamePfadString = Path.Combine(directory, file.Name);
                // Ordinal, case-sensitive comparison: dropping "D:\Daten\a.txt" onto the node for
                // "D:\Daten" gives the same path, and that file is left alone.
                bool filenameGleich = neuerDateiPfad.Equals(filenamePfadString);
                if (!filenameGleich)
                {
                    if (File.Exists(filenamePfadString))
                    {
                        // Yes replaces the file, No skips only this file, and Cancel stops the
                        // loop; files copied before the cancel stay and still lead to Dropped.
                        bool überschreiben = ShouldOverwrite(file.Name, directory, out bool cancel);
                        if (cancel) break;
                        if (!überschreiben)
                        {
                            continue;
                        }
                    }
                    InsertFile(neuerDateiPfad, directory, filenamePfadString);
                    wurdeNeueDateiHinzugefügt = true;
                }
            }
            return wurdeNeueDateiHinzugefügt;
        }

        private void InsertFile(string sourceFilePath, string directory, string newFilePath)
        {
            // The target folder, including missing parent folders, is created on the first copy.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // Overwrite is allowed here because either no file exists or the user has already
            // agreed to replace it.
            File.Copy(sourceFilePath, newFilePath, true);
        }

        private bool ShouldOverwrite(string fileName, string directory, out bool cancel)
        {
            var title = "Dateien hinzufügen";
            string message = $"Die Datei \"{fileName}\" ist bereits im Verzeichnis \"{directory}\" vorhanden.\n" +
                $"Möchten Sie die Datei überschreiben?";
            var überschreiben = userCommunicator.Value.QuestionCancel(title, message, true, null);
            // A null answer counts as Cancel and gives false; otherwise the answer itself is the
            // overwrite decision.
            cancel = überschreiben is null;
            return überschreiben ?? false;
        }
    }
}
