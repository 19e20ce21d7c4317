/*
 * Drop handler that moves files, dragged as a DateiInfo array onto a path node, into that node's
 * directory. Each file keeps its own name in the target directory. When a file of that name
 * already exists, the user is asked what to do for that file. Dropped fires only if at least one
 * file was actually moved.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.TechnischeDatenExplorer.DragDrop;
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using System;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer
{
    public class TechnischeDateiDatenpfadDrop : IDrop
    {
        private readonly Lazy<IUserCommunicator> userCommunicator;

        public string DropFormat => typeof(DateiInfo[]).ToString();
        public Type TargetType => typeof(TechnischeDatenpfadNode);

        public event EventHandler Dropped;

        public TechnischeDateiDatenpfadDrop(Lazy<IUserCommunicator> userCommunicator)
        {
            this.userCommunicator = userCommunicator;
        }

        public bool CanDrop(DragEventArgs dragEventArgs, object target)
        {
            // The node type must match exactly, so subclasses are rejected. The data must be
            // present under the format named after the DateiInfo array type.
            return TargetType.Equals(target.GetType()) && dragEventArgs.Data.GetData(DropFormat) != null;
        }

        public void Drop(DragEventArgs dragEventArgs, object target)
        {
            var dateien = dragEventArgs.Data.GetData(DropFormat) as DateiInfo[];
            var pathNode = target as TechnischeDatenpfadNode;

            MoveDateien(dateien, pathNode.Pfad);
        }

        private void MoveDateien(DateiInfo[] dateien, string directory)
        {
            if (MoveDateienToTargetDirectory(dateien, directory))
            {
                Dropped?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool MoveDateienToTargetDirectory(DateiInfo[] dateien, string directory)
        {
            var anyFileMoved = false;

            foreach (var datei in dateien)
            {
                var newFile = new FileInfo(datei.Pfad);
                var oldFilePath = datei.Pfad;
                var newFilePath = Path.Combine(directory, newFile.Name);

                // A file dropped onto its own folder is skipped; the path comparison is literal
                // and case-sensitive.
                if (oldFilePath.Equals(newFilePath))
                { 
                    continue;
                }

                if (File.Exists(newFilePath))
                {
                    // Yes moves over the existing file and No skips this file. Cancel stops the
                    // whole loop, leaving any earlier moves in place.
                    var overwrite = ShouldOverwrite(newFile.Name, directory, out var cancel);
                    
                    if (cancel)
                    {
                        break;
                    }

                    if (!overwrite)
                    {
                        continue;
                    }
                }

                MoveFile(oldFilePath, newFilePath);
                anyFileMoved = true;
            }

            return anyFileMoved;
        }

        private void MoveFile(string oldFilePath, string newFilePath)
        {
            // File.Move cannot replace an existing target, so an existing file is overwritten by a
            // copy and the source is then deleted.
            if (File.Exists(newFilePath))
            {
                File.Copy(oldFilePath, newFilePath, true);
                File.Delete(oldFilePath);
            }
            else
            {
                File.Move(oldFilePath, newFilePath);
            }
        }

        private bool ShouldOverwrite(string fileName, string directory, out bool cancel)
        {
            var caption = "Dateien verschieben";
            var message = $"Die Datei \"{fileName}\" ist bereits im Verzeichnis \"{directory}\" vorhanden.\nMöchten Sie die Datei überschreiben?";
            var result = userCommunicator.Value.QuestionCancel(caption, message, true);
            // A null answer means the dialog was cancelled, and GetValueOrDefault turns it into
            // false.
            cancel = !result.HasValue;

            return result.GetValueOrDefault();
        }
    }
}
