/*
 * Adds Ctrl+C and Ctrl+V handling to a grid for whole rows and for single lookup cells. With no
 * editor open, selected rows are copied as raw values, tab-separated text and
 * BasisListeClipboardData, and raw value rows are pasted back through the new item row. With a
 * lookup editor open, a single cell value travels as a CellObject together with its display text.
 * Both paths share the injected IClipboard. A flag set by a row paste lets the following key press
 * be swallowed.
 */
using DevExpress.Data;
using DevExpress.Export;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Extensions;
using MultiLang;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridControlClipboardInitializer
    {
        private GridControl gridControl;
        private IClipboard clipboard;
        private readonly Action refreshRepositoryItems;
        /// <summary>
        /// Static, so the setting is shared by every instance. When true, tabs inside cell text are
        /// kept and columns are padded by AddMissingTagKey; otherwise tabs become three spaces.
        /// </summary>
        public static bool ExportWithTabKey;
        /// <summary>
        /// Set by a row paste that accepted the clipboard data; GridControl_KeyPress swallows the
        /// next key press once and then resets it.
        /// </summary>
        private bool pastedPerShortcut;
        /// <summary>
        /// Filters only the text output; null includes every visible column.
        /// </summary>
        private readonly Func<GridColumn, bool> includeColumn;

        public GridControlClipboardInitializer(GridControl gridControl, IClipboard clipboard, Action refreshRepositoryItems = null, Func<GridColumn, bool> includeColumn = null)
        {
            this.includeColumn = includeColumn;
            this.refreshRepositoryItems = refreshRepositoryItems;
            this.gridControl = gridControl;
            this.gridControl.ProcessGridKey += GridControl_ProcessGridKey;
            this.gridControl.KeyPress += GridControl_KeyPress;
            this.clipboard = clipboard;
        }

        private void GridControl_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!pastedPerShortcut)
                return;

            e.Handled = pastedPerShortcut;
            pastedPerShortcut = false;
        }

        private void GridControl_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.Handled)
                return;

            if (!e.Control)
                return;

            // Only C and V with Control go further; Shift may also be held, and for a row copy it
            // drops the header line.
            if (!(IsCopyKey(e.KeyCode) || IsPasteKey(e.KeyCode)))
                return;

            GridControl grid = (GridControl)sender;
            GridView gridView = grid.FocusedView as GridView;

            // Both paths are called, but the row path needs no active editor and the cell path
            // needs one, so at most one of them acts on a key.
            CopyOrPasteRow(e, gridView,
                () =>
                {
                    bool copyWithHeader = e.Shift == false;
                    CopySelectedRowsToClipboard(gridView, copyWithHeader);
                },
                () =>
                {
                    pastedPerShortcut = PasteFromClipboard(gridView);
                    return pastedPerShortcut;
                }
                );

            CopyOrPasteCell(e, gridView,
                () =>
                    {
                        CopyFromCell(gridView);
                    },
                () =>
                    {
                        PasteToCell(gridView);
                    }
                );
        }

        private void CopyFromCell(GridView gridView)
        {
            var column = gridView.FocusedColumn;
            var value = gridView.GetFocusedRowCellValue(column);
            var text = gridView.GetFocusedRowCellDisplayText(column);

            CopyToClipboard(gridView.FocusedColumn.ColumnEditName, value, text);
        }

        private void PasteToCell(GridView gridView)
        {
            // Only data copied by CopyFromCell as a CellObject is accepted; plain text from
            // elsewhere is ignored.
            CellObject objectData = ((IDataObject)clipboard.GetData()).GetData(typeof(CellObject)) as CellObject;
            if (objectData == null)
                return;

            // The value is pasted only into a column whose ColumnEditName matches the one stored
            // at copy time.
            if (objectData.ColumnEditName != gridView.FocusedColumn.ColumnEditName)
                return;

            // On the new item row, a real row is added first so the value lands in a data row.
            if (gridView.IsNewItemRow(gridView.FocusedRowHandle))
                gridView.AddNewRow();

            gridView.SetFocusedRowCellValue(gridView.FocusedColumn, objectData.CellValue);
        }

        private void CopyOrPasteCell(KeyEventArgs e, GridView gridView, Action onCopy, Action onPaste)
        {
            if (gridView == null)
                return;

            if (!gridView.IsEditorFocused)
                return;

            if (gridView.IsCellFocused() == false)
                return;

            // Cell copy and paste apply only to columns edited with a lookup repository item.
            if (gridView.FocusedColumn.ColumnEdit is RepositoryItemLookUpEditBase == false)
                return;

            if (IsCopyKey(e.KeyCode))
            {
                onCopy();
                e.Handled = true;
            }
            else if (IsPasteKey(e.KeyCode))
            {
                onPaste();
                e.Handled = true;
            }
        }

        private void CopyOrPasteRow(KeyEventArgs e, GridView gridView, Action onCopy, Func<bool> onPaste)
        {
            if (gridView == null)
                return;

            if (gridView.IsEditorFocused)
                return;

            if (IsCopyKey(e.KeyCode))
            {
                // Without a fully selected row, the key is left unhandled.
                if (IsRowSelected(gridView))
                {
                    onCopy();
                    e.Handled = true;
                }
            }
            else if (IsPasteKey(e.KeyCode))
            {
                // Row paste needs a new item row, because every pasted row is entered through it.
                if (gridView.OptionsView.NewItemRowPosition != NewItemRowPosition.None)
                {
                    e.Handled = onPaste();
                }
            }
        }

        private bool IsRowSelected(GridView gridView)
        {
            return gridView.GetFullSelectedRowCount() > 0;
        }

        private bool PasteFromClipboard(GridView gridView)
        {
            // In update mode, false is returned and the key stays unhandled.
            if (gridView.OptionsClipboard.PasteMode == PasteMode.Update)
                return false;

            IDataObject dataObject = ((IDataObject)clipboard.GetData());
            List<object[]> rowObjectsList = dataObject.GetData(typeof(List<object[]>)) as List<object[]>;

            if (rowObjectsList != null)
            {
                // The rows are inserted later through BeginInvoke, after the key handling has
                // finished, while the method returns true at once.
                gridView.GridControl.BeginInvoke(new MethodInvoker(() =>
                {
                    var columns = gridView.VisibleColumns;

                    foreach (var rowObject in rowObjectsList)
                    {
                        // Each row is written through the new item row: focus it, add it if the
                        // controller has no valid row at that handle, fill the values, then
                        // UpdateCurrentRow commits it.
                        gridView.FocusedRowHandle = GridControl.NewItemRowHandle;

                        if (gridView.DataController is CurrencyDataController dataController
                           && dataController.IsValidControllerRowHandle(GridControl.NewItemRowHandle) == false)
                        {
                            gridView.AddNewRow();
                            gridView.FocusedRowHandle = GridControl.NewItemRowHandle;
                        }

                        // Values map by position onto the target's visible columns. Example: a
                        // copied row of 3 values in a grid with 5 visible columns fills columns 0
                        // to 2 and stops at i = 3; values beyond the column count are dropped.
                        for (int i = 0; i < columns.Count; i++)
                        {
                            if (rowObject.Length <= i)
                                break;

                            gridView.SetFocusedRowCellValue(columns[i], rowObject[i]);
                        }

                        gridView.UpdateCurrentRow();
                    }
                    // The list is emptied after insertion, and the optional callback runs once for
                    // the whole paste.
                    rowObjectsList.Clear();
                    refreshRepositoryItems?.Invoke();
                }));

                //Blockiert den Paste in die Zelle
                return true;
            }

            return false;
        }

        private void CopyToClipboard(string columnEditName, object objectData, string displayText)
        {
            DataObject dataObject = new DataObject();
            CellObject cell = CreateCellData(columnEditName, objectData);

            AddCellDataToDataObject(cell, dataObject);
            AddDisplayTextToDataObject(displayText, dataObject);
            SetDataObjectIntoClipboard(dataObject);
        }

        private void SetDataObjectIntoClipboard(DataObject dataObject)
        {
            clipboard.SetDataObject(dataObject, true);
        }

        private CellObject CreateCellData(string columnEditName, object objectData)
        {
            return new CellObject(columnEditName, objectData);
        }

        private void AddCellDataToDataObject(CellObject cell, DataObject dataObject)
        {
            dataObject.SetData(cell.GetType(), cell);
        }

        private void AddDisplayTextToDataObject(string displayText, DataObject dataObject)
        {
            if (displayText == null)
                return;

            // The text format gets the trimmed display text, so other applications receive what
            // the cell shows.
            string text = displayText.Trim();
            dataObject.SetText(text);
        }

        private void CopySelectedRowsToClipboard(GridView gridView, bool copyWithHeader)
        {
            var objectData = GetObjectData(gridView);
            var stringData = GetStringData(gridView, copyWithHeader);
            var basisListeClipboardData = GetBasisListeData(gridView);

            DataObject dataObject = new DataObject();
            // Three formats are stored. The first is the raw values as List<object[]>, keyed by
            // its runtime type, which PasteFromClipboard reads back. The second is the
            // tab-separated text. The third is BasisListeClipboardData, which may be null.
            dataObject.SetData(objectData.GetType(), objectData);
            dataObject.SetData(typeof(string), stringData);
            dataObject.SetData(typeof(BasisListeClipboardData), basisListeClipboardData);

            clipboard.SetDataObject(dataObject, true);
        }

        private BasisListeClipboardData GetBasisListeData(GridView gridView)
        {
            try
            { 
                // Any failure while building this format yields null, so the other two formats are
                // still copied.
                return new BasisListeClipboardData(GetSelectedDataRows(gridView));
            }
            catch
            {
                return null;
            }
        }

        private DataRow[] GetSelectedDataRows(GridView gridView)
        {
            var rowHandles = gridView.GetSelectedRows();
            return GetDataRows(gridView, rowHandles);
        }

        private DataRow[] GetDataRows(GridView gridView, int[] rowHandles)
        {
            // Rows that are neither DataRow nor IDataRow map to null, so the array can contain
            // nulls.
            return rowHandles.Cast<int>().Select(rowHandle => GetDataRow(gridView, rowHandle)).ToArray();
        }

        private DataRow GetDataRow(GridView gridView, int rowHandle)
        {
            object row = gridView.GetRow(rowHandle);

            if (row is DataRow dataRow)
                return dataRow;

            if (row is IDataRow dataRow2IDataRow)
                return dataRow2IDataRow.Row;

            return null;
        }

        private string GetStringData(GridView gridView, bool copyWithHeader)
        {
            var visibleColumns = GetColumnsForOutput(gridView);

            // Without a header, captions stay null, which makes AddLine skip the header and
            // KorrigiereCaptions do nothing.
            var columnCaptions = copyWithHeader ? CreateCaptionList(visibleColumns) : null;

            List<int> indexForDoppelSpalten = new List<int>();
            var lines = GetRowLineElementsForOutput(gridView, visibleColumns, indexForDoppelSpalten);

            AddMissingTagKey(indexForDoppelSpalten, columnCaptions, lines);

            return CreateOutputText(columnCaptions, lines);
        }

        private List<List<string>> GetRowLineElementsForOutput(GridView gridView, IEnumerable<GridColumn> visibleColumns, List<int> indexForDoppelSpalten)
        {
            List<List<string>> lines = new List<List<string>>();
            var rowHandles = gridView.GetSelectedRows();
            for (int i = 0; i < rowHandles.Length; i++)
            {
                int rowHandle = rowHandles[i];
                // Negative handles are skipped, so only data rows produce lines.
                if (rowHandle >= 0)
                {
                    List<string> rowLineElements = visibleColumns.Select(gc => GetStringValue(rowHandle, gridView, gc)).ToList();
                    lines.Add(rowLineElements);
                    // Each column index is recorded once, the first time any row has a tab in that
                    // column.
                    if (ExportWithTabKey)
                    {
                        for (int a = 0; a < rowLineElements.Count; a++)
                        {
                            if (this.HasCellTextTabKey(rowLineElements, a) && !indexForDoppelSpalten.Contains(a))
                            {
                                indexForDoppelSpalten.Add(a);
                            }
                        }
                    }
                }
            }

            return lines;
        }

        private bool HasCellTextTabKey(List<string> lineElements, int i)
        {
            return lineElements[i]?.Contains("\t") ?? false;
        }

        private List<string> CreateCaptionList(IEnumerable<GridColumn> visibleColumns)
        {
            return visibleColumns.Select(GetColumnHeaderCaptionForExcel).ToList();
        }

        private string GetColumnHeaderCaptionForExcel(GridColumn gc)
        {
            return gc.GetCaption().Replace("\t", "   ");
        }

        private IEnumerable<GridColumn> GetColumnsForOutput(GridView gridView)
        {
            return gridView.VisibleColumns.Where(column => this.includeColumn == null || this.includeColumn?.Invoke(column) == true);
        }

        private string CreateOutputText(List<string> columnCaptions, List<List<string>> lines)
        {
            StringBuilder stringBuilder = new StringBuilder();

            AddLine(columnCaptions, stringBuilder);

            foreach (var line in lines)
            {
                AddLine(line, stringBuilder);
            }

            // The final AppendLine after the last line leaves an empty line at the end of the
            // text.
            stringBuilder.AppendLine();

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Keeps every line at the same number of tab-separated fields when a cell contains a tab.
        /// Example: column 1 holds "x\ty" in one row, so every other cell of column 1 gets a
        /// trailing tab ("z" becomes "z\t") and the caption "Name" becomes "Name\t"; column 2 then
        /// starts in the same field in all lines.
        /// </summary>
        private void AddMissingTagKey(List<int> indexForDoppelSpalten, List<string> columnCaptions, List<List<string>> lines)
        {
            if (indexForDoppelSpalten.Count == 0)
                return;

            this.KorrigiereCaptions(indexForDoppelSpalten, columnCaptions);
            KorrigiereLines(indexForDoppelSpalten, lines);
        }

        private static void KorrigiereLines(List<int> indexForDoppelSpalten, List<List<string>> lines)
        {
            if (lines == null)
                return;

            if (indexForDoppelSpalten == null)
                return;

            foreach (var line in lines)
            {
                for (int i = 0; i < line.Count; i++)
                {
                    string cell = line[i];
                    // Cells that already contain a tab are left as they are; the others gain
                    // exactly one extra field.
                    if (indexForDoppelSpalten.Contains(i) && !cell.Contains("\t"))
                    {
                        line[i] = cell + "\t";
                    }
                }
            }
        }

        private void KorrigiereCaptions(List<int> indexForDoppelSpalten, List<string> columnCaptions)
        {
            if (columnCaptions == null)
                return;

            if (indexForDoppelSpalten == null)
                return;

            if (indexForDoppelSpalten.Count == 0)
                return;

            for (int i = 0; i < columnCaptions.Count; i++)
            {
                if (indexForDoppelSpalten.Contains(i))
                {
                    columnCaptions[i] = columnCaptions[i] + "\t";
                }
            }
        }

        private void AddLine(List<string> columnCaptions, StringBuilder stringBuilder)
        {
            // A null or empty list writes nothing, which covers a missing header and rows with no
            // output columns.
            if (columnCaptions == null)
                return;

            if (columnCaptions.Count == 0)
                return;

            string lineText = string.Join("\t", columnCaptions);
            stringBuilder.AppendLine(lineText);
        }

        private string GetStringValue(int rowHandle, GridView gridView, GridColumn gridColumn)
        {
            var value = gridView.GetRowCellValue(rowHandle, gridColumn);
            string text;

            // null and DBNull both give an empty cell.
            if (value == null || value.GetType().Equals(DBNull.Value.GetType()))
            {
                text = string.Empty;
            }
            else if (value.GetType() == typeof(bool))
            {
                // bool values are written as the text returned by ml.ml_string instead of the
                // grid's display text.
                text = ((bool)value == true) ? ml.ml_string(1804, "Ja") : ml.ml_string(1805, "Nein");
            }
            else
            {
                text = gridView.GetRowCellDisplayText(rowHandle, gridColumn);
            }

            // Text containing any character of Environment.NewLine is wrapped in quotes, and CR LF
            // is then shortened to LF, so "a\r\nb" becomes "\"a\nb\"".
            if (text.IndexOfAny(Environment.NewLine.ToCharArray()) >= 0)
                text = "\"" + text + "\"";

            text = text.Replace("\r\n", "\n");

            // Without ExportWithTabKey, a tab becomes three spaces so it cannot split the cell
            // into two fields.
            if (!ExportWithTabKey)
                text = text.Replace("\t", "   ");

            return text;
        }

        private List<object[]> GetObjectData(GridView gridView)
        {
            // Unlike the text output, the raw values cover all visible columns regardless of
            // includeColumn, in VisibleColumns order, which is the order PasteFromClipboard
            // assigns them in.
            List<object[]> data = new List<object[]>();
            var rowHandles = gridView.GetSelectedRows();
            var visibleColumns = gridView.VisibleColumns;

            foreach (var rowHandle in rowHandles)
            {
                if (rowHandle >= 0)
                {
                    var dataRow = new object[visibleColumns.Count];
                    data.Add(dataRow);

                    for (int i = 0; i < visibleColumns.Count; i++)
                    {
                        dataRow[i] = gridView.GetRowCellValue(rowHandle, visibleColumns[i]);
                    }
                }
            }

            return data;
        }

        private bool IsCopyKey(Keys key)
        {
            return key == Keys.C;
        }

        private bool IsPasteKey(Keys key)
        {
            return key == Keys.V;
        }
    }
}
