/*
 * Lets users drop files from the file system, or an item dragged out of Outlook, onto a cell of a
 * DevExpress grid. The resulting file paths go to a caller-supplied callback, together with the
 * cell's DataRow and the column's field name. The constructor wires two handlers. DragOver offers
 * a Copy effect whenever the drag carries file paths or a file group descriptor name. DragDrop
 * resolves the paths and hit-tests the drop point. Plain file drags supply their paths directly,
 * while Outlook drags are first written into the temp directory so the callback receives paths on
 * disk.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Vorgangs.Initializers
{
    public class GridCellFileDropInitializer
    {
        public GridCellFileDropInitializer(GridControl grid, Action<DataRow, string, string[]> addFilePaths)
        {
            // Without AllowDrop the grid raises neither DragOver nor DragDrop, so both handlers
            // registered below would never run.
            grid.AllowDrop = true;
            SetEffectForDraggingFiles(grid);
            SetDropActionForFiles(grid, addFilePaths);
        }

        private void SetDropActionForFiles(GridControl grid, Action<DataRow, string, string[]> addFilePaths)
        {
            grid.DragDrop += (sender, args) =>
            {
                // Paths are resolved before the hit test, so an Outlook drop is written to the
                // temp directory even when it lands outside a row and the callback is then
                // skipped.
                string[] filePaths = GetFilePathsFromDrop(args);
                GridView gridView = (GridView) grid.MainView;
                Point point = new Point(args.X, args.Y);
                // The event's X and Y are screen coordinates, while CalcHitInfo works in grid
                // client coordinates, hence the conversion.
                Point mouseDownPoint = grid.PointToClient(point);
                GridHitInfo hitInfo = gridView.CalcHitInfo(mouseDownPoint);
                if (IsDroppedInRow(hitInfo) && ExistFilePaths(filePaths))
                {
                    DataRow dataRow = gridView.GetDataRow(hitInfo.RowInfo.RowHandle);
                    addFilePaths(dataRow, hitInfo.Column.FieldName, filePaths);
                }
            };
        }

        private bool IsDroppedInRow(GridHitInfo hitInfo)
        {
            // Both checks are needed because the callback reads hitInfo.Column.FieldName, and a
            // hit can be in a row without a column.
            return hitInfo.InRow && hitInfo.Column != null;
        }

        private void SetEffectForDraggingFiles(GridControl grid)
        {
            grid.DragOver += (sender, args) =>
            {
                args.Effect = GetDragFilesEffect(args);
            };
        }

        private string SaveOutlookDragDropInTemp(DragEventArgs e)
        {
            // The temp path is the temp directory and the descriptor's name joined by plain string
            // concatenation, so the directory value is used as a prefix exactly as stored.
            string filePath = GetTempFilePathForMail(e);
            filePath = SaveOutlookFileTo(e, filePath);
            // This check covers both save routes: if no file was written, for example when
            // FileContents is absent and the BSOUT module is off, the drop ends in an exception
            // instead of passing a nonexistent path on.
            if (!File.Exists(filePath))
            {
                ThrowFileNotSavedException(filePath);
            }

            return filePath;
        }

        private string SaveOutlookFileTo(DragEventArgs e, string filePath)
        {
            // A null result here means the drag carries no FileContents stream and selects the
            // fallback branch below.
            using (MemoryStream memoryStream = (MemoryStream) (e.Data.GetData("FileContents", true)))
            {
                if (memoryStream != null)
                {
                    // The whole stream is copied into one byte array and written in one call;
                    // FileMode.Create overwrites any file of the same name already in the temp
                    // directory.
                    byte[] streamBytes = new byte[memoryStream.Length];
                    memoryStream.Position = 0;
                    memoryStream.Read(streamBytes, 0, (int) memoryStream.Length);

                    using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                    {
                        fileStream.Write(streamBytes, 0, streamBytes.Length);
                    }
                }
                else
                {
                    // Without FileContents, the item is saved through OutlookMailManager only when
                    // the licence's BSOUT module is set, and whatever path that call returns
                    // replaces filePath; otherwise filePath comes back unchanged.
                    if (GEObüroMain.LizenzManager.Module.BSOUT)
                    {
                        filePath = new OutlookMailManager().SaveSelectedItem(filePath, out string _, out string _, out EmailInfo _, out bool _, out System.DateTime _);
                    }
                }

                return filePath;
            }
        }

        private string GetTempFilePathForMail(DragEventArgs e)
        {
            string outlookDragDropFileName = GetOutlookDragDropFileName(e);
            return GetTempDirectory() + outlookDragDropFileName;
        }

        private string GetTempDirectory()
        {
            return GEObüroMain.TempVerzeichnis;
        }

        private void ThrowFileNotSavedException(string filePath)
        {
            throw new Exception($"Die Datei '{filePath}' konnte nicht gespeichert werden");
        }

        private string GetOutlookDragDropFileName(DragEventArgs e)
        {
            using (System.IO.Stream fileGroupDescriptor = (System.IO.Stream) e.Data.GetData("FileGroupDescriptor"))
            {
                // Only the first 512 bytes of the descriptor are read; the name is taken from
                // offset 76 onward, one char per byte, up to the first zero byte.
                byte[] fileGroupDescriptorByte = new byte[512];
                fileGroupDescriptor.Read(fileGroupDescriptorByte, 0, 512);
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("");
                for (int i = 76; fileGroupDescriptorByte[i] != 0; i++)
                {
                    char Character = Convert.ToChar(fileGroupDescriptorByte[i]);
                    stringBuilder.Append(Character);
                }

                return stringBuilder.ToString();
            }
        }

        private bool ExistFilePaths(string[] filePaths)
        {
            if (filePaths == null)
            {
                return false;
            }

            // Null and empty arrays both count as nothing to add, so the callback is never invoked
            // with an empty list.
            return filePaths.Length > 0;
        }

        private DragDropEffects GetDragFilesEffect(DragEventArgs e)
        {
            // Copy is offered only when the drag yields at least one path or a descriptor name.
            if (!HasData(e))
            {
                return DragDropEffects.None;
            }

            return DragDropEffects.Copy;
        }

        private string[] GetFilePathsFromDrop(DragEventArgs args)
        {
            // File drops are checked first, so a drag carrying both formats is handled as a plain
            // file drop and nothing is written to the temp directory.
            if (IsFileDragDrop(args))
            {
                return GetFilePathsFromFileDragDrop(args);
            }

            if (IsOutlookDragDrop(args))
            {
                return GetFilePathsFromOutlookDragDrop(args);
            }

            // With neither format present the empty array is rejected by ExistFilePaths, so
            // nothing happens.
            return new string[] { };
        }

        private string[] GetFilePathsFromOutlookDragDrop(DragEventArgs args)
        {
            return new string[] { SaveOutlookDragDropInTemp(args) };
        }

        private string[] GetFilePathsFromFileDragDrop(DragEventArgs args)
        {
            return (string[]) args.Data.GetData(DataFormats.FileDrop, false);
        }

        private bool HasData(DragEventArgs args)
        {
            string[] data;
            if (IsFileDragDrop(args))
            {
                data = GetFileDragDropFilePaths(args);
            }
            else if (IsOutlookDragDrop(args))
            {
                // For an Outlook drag the descriptor stream is read on each DragOver, and the
                // result always has exactly one element, so only the descriptor's presence
                // decides.
                data = GetOutlookDragDropFileNames(args);
            }
            else data = new string[] { };

            return data.Length > 0;
        }

        private string[] GetFileDragDropFilePaths(DragEventArgs args)
        {
            return (string[]) args.Data.GetData(DataFormats.FileDrop, false);
        }

        private string[] GetOutlookDragDropFileNames(DragEventArgs args)
        {
            return new[] { GetOutlookDragDropFileName(args) };
        }

        private bool IsOutlookDragDrop(DragEventArgs args)
        {
            return args.Data.GetDataPresent("FileGroupDescriptor");
        }

        private bool IsFileDragDrop(DragEventArgs args)
        {
            return args.Data.GetDataPresent(DataFormats.FileDrop, false);
        }
    }
}
