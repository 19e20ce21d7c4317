// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridView): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridView : ColumnView {
    int lastRow = GridControl.InvalidRowHandle;
    GridColumn lastColumn;
    DataGridView Grid => GridControl?.Grid;
    public GridOptionsView OptionsView { get; } = new GridOptionsView();
    public new GridOptionsSelection OptionsSelection => (GridOptionsSelection)base.OptionsSelection;
    protected override ColumnViewOptionsSelection CreateOptionsSelection() => new GridOptionsSelection();
    public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
    public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
    public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
    public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
    /// <summary>The stand-in draws no groups, so a group has no summary value.</summary>
    public object GetGroupSummaryValue(int rowHandle, GridGroupSummaryItem item) => null;
    /// <summary>The stand-in shows no find panel.</summary>
    public void HideFindPanel() { }
    public void ClearSorting() { SortInfo.Clear(); foreach (var c in Columns) c.SortOrder = DevExpress.Data.ColumnSortOrder.None; }
    /// <summary>Copies the selected cells as text.</summary>
    public void CopyToClipboard() { var content = Grid?.GetClipboardContent(); if (content != null) Clipboard.SetDataObject(content); }
    public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
    public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
    public int DetailHeight { get; set; }
    /// <summary>How many of the sorted columns the rows are grouped by.</summary>
    public int GroupCount { get; set; }
    public new OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
    protected override OptionsLayoutBase GetOptionsLayout() => OptionsLayout;
    public GridViewAppearances Appearance { get; } = new GridViewAppearances();
    public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();
    public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
    /// <summary>The text of the empty group panel; the stand-in shows no group panel.</summary>
    public string GroupPanelText { get; set; }
    public List<GridColumn> GroupedColumns => Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();
    public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
    public DrawFocusRectStyle FocusRectStyle { get; set; }
    public int DetailVerticalIndent { get; set; }
    public int TopRowIndex { get => Grid?.FirstDisplayedScrollingRowIndex ?? 0; set { if (Grid != null && value >= 0 && value < Grid.RowCount) Grid.FirstDisplayedScrollingRowIndex = value; } }
    public bool IsEditing => Grid?.IsCurrentCellInEditMode == true;
    public bool IsEditorFocused => Grid?.EditingControl?.Focused == true;
    public bool CanShowEditor => !OptionsBehavior.ReadOnly && OptionsBehavior.Editable && FocusedColumn?.ReadOnly == false;
    public bool FocusedRowModified => Grid?.IsCurrentRowDirty == true;
    public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
    public override int FocusedRowHandle {
        get => Grid?.CurrentCell?.RowIndex ?? base.FocusedRowHandle;
        // While the grid has a current cell, the getter reports that cell's row, so a value set
        // outside 0 to RowCount - 1 does not stick; DevExpress also lets negative handles such as
        // the new item row take focus.
        set { base.FocusedRowHandle = value; if (Grid != null && value >= 0 && value < Grid.RowCount && Grid.ColumnCount > 0) Grid.CurrentCell = Grid.Rows[value].Cells[Grid.CurrentCell?.ColumnIndex ?? FirstVisibleCell()]; }
    }
    public override GridColumn FocusedColumn {
        get => Grid?.CurrentCell?.OwningColumn?.Tag as GridColumn ?? base.FocusedColumn;
        set { base.FocusedColumn = value; var c = Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(x => x.Tag == value); if (c != null && Grid.CurrentCell != null) Grid.CurrentCell = Grid.Rows[Grid.CurrentCell.RowIndex].Cells[c.Index]; }
    }
    int FirstVisibleCell() => Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible)?.Index ?? 0;
    /// <summary>Shows the columns and rows of the data source in the grid of the GridControl.</summary>
    internal void Bind() {
        var grid = Grid;
        if (grid == null) return;
        grid.DataSource = null;
        grid.Columns.Clear();
        if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && DataSource != null) PopulateColumns();
        foreach (var c in VisibleColumns) {
            DataGridViewColumn col = c.RealColumnEdit is RepositoryItemCheckEdit || c.ColumnType == typeof(bool) || c.ColumnType == typeof(bool?) ? new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
            col.DataPropertyName = c.FieldName; col.HeaderText = c.GetCaption(); col.Width = c.Width; col.Tag = c; col.ReadOnly = c.ReadOnly || OptionsBehavior.ReadOnly; col.Visible = true;
            grid.Columns.Add(col);
        }
        grid.AllowUserToAddRows = OptionsBehavior.AllowAddRows == DefaultBoolean.True && !OptionsBehavior.ReadOnly;
        grid.AllowUserToDeleteRows = OptionsBehavior.AllowDeleteRows == DefaultBoolean.True && !OptionsBehavior.ReadOnly;
        grid.MultiSelect = OptionsSelection.MultiSelect;
        grid.DataMember = GridControl.DataMember ?? "";
        grid.DataSource = DataSource;
        if (!hooked) Hook(grid);
        RaiseDataSourceChanged();
    }
    bool hooked;
    void Hook(DataGridView grid) {
        hooked = true;
        grid.KeyDown += (s, e) => RaiseKeyDown(e);
        grid.KeyPress += (s, e) => RaiseKeyPress(e);
        grid.MouseDown += (s, e) => RaiseMouseDown(e);
        grid.MouseUp += (s, e) => RaiseMouseUp(e);
        grid.MouseMove += (s, e) => RaiseMouseMove(e);
        grid.Click += (s, e) => RaiseClick(e);
        grid.DoubleClick += (s, e) => RaiseDoubleClick(e);
        grid.CurrentCellChanged += (s, e) => {
            var row = FocusedRowHandle; var column = FocusedColumn;
            if (row != lastRow) { lastRow = row; RaiseFocusedRowChanged(row); }
            if (column != lastColumn) { lastColumn = column; RaiseFocusedColumnChanged(column); }
        };
        grid.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && grid.Columns[e.ColumnIndex].Tag is GridColumn c) RaiseCellValueChanged(new CellValueChangedEventArgs(e.RowIndex, c, grid[e.ColumnIndex, e.RowIndex].Value, null)); };
        grid.CellBeginEdit += (s, e) => e.Cancel = !RaiseShowingEditor();
        grid.EditingControlShowing += (s, e) => RaiseShownEditor();
        grid.CellEndEdit += (s, e) => RaiseHiddenEditor();
        grid.CellValidating += (s, e) => { if (grid.IsCurrentCellInEditMode) e.Cancel = !RaiseValidatingEditor(e.FormattedValue); };
        grid.RowValidating += (s, e) => { if (grid.IsCurrentRowDirty) e.Cancel = !RaiseValidateRow(e.RowIndex); };
        grid.RowValidated += (s, e) => RaiseRowUpdated(e.RowIndex);
        grid.DataError += (s, e) => { if (e.Exception != null) { RaiseInvalidRowException(e.RowIndex, e.Exception); e.ThrowException = false; } };
        grid.UserAddedRow += (s, e) => RaiseInitNewRow(e.Row.Index - 1);
        grid.UserDeletingRow += (s, e) => e.Cancel = !RaiseRowDeleting(e.Row.Index);
        grid.UserDeletedRow += (s, e) => RaiseRowDeleted(e.Row.Index, e.Row.DataBoundItem);
        grid.RowsAdded += (s, e) => RaiseRowCountChanged();
        grid.RowsRemoved += (s, e) => RaiseRowCountChanged();
        grid.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs());
        grid.ColumnDisplayIndexChanged += (s, e) => ColumnPositionChanged?.Invoke(e.Column.Tag, EventArgs.Empty);
        grid.CellMouseClick += (s, e) => {
            if (e.RowIndex < 0) return;
            var mouse = new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
            var column = e.ColumnIndex >= 0 ? grid.Columns[e.ColumnIndex].Tag as GridColumn : null;
            RowClick?.Invoke(this, new RowClickEventArgs(mouse, e.RowIndex));
            if (column != null) RowCellClick?.Invoke(this, new RowCellClickEventArgs(mouse, e.RowIndex, column, grid[e.ColumnIndex, e.RowIndex].Value));
        };
        grid.CellFormatting += (s, e) => {
            if (e.RowIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
            var rowStyle = new RowStyleEventArgs(e.RowIndex);
            // This runs for every cell the grid formats, so RowStyle is raised many times for each
            // row, where DevExpress raises it once per row.
            RowStyle?.Invoke(this, rowStyle);
            if (!rowStyle.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = rowStyle.Appearance.BackColor;
            if (!rowStyle.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = rowStyle.Appearance.ForeColor;
            var style = new RowCellStyleEventArgs(e.RowIndex, c, e.Value);
            RowCellStyle?.Invoke(this, style);
            if (!style.Appearance.BackColor.IsEmpty) e.CellStyle.BackColor = style.Appearance.BackColor;
            if (!style.Appearance.ForeColor.IsEmpty) e.CellStyle.ForeColor = style.Appearance.ForeColor;
            if (c.RealColumnEdit is RepositoryItemCheckEdit) return;
            var text = new CustomColumnDisplayTextEventArgs(c, e.RowIndex, e.Value, c.RealColumnEdit.GetDisplayText(e.Value));
            RaiseCustomColumnDisplayText(text);
            e.Value = text.DisplayText; e.FormattingApplied = true;
        };
        grid.CellPainting += (s, e) => {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
            var appearance = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor };
            using var cache = new GraphicsCache(e.Graphics);
            var draw = new RowCellCustomDrawEventArgs(cache, e.CellBounds, appearance, e.RowIndex, c, e.Value, Convert.ToString(e.FormattedValue)) { Cell = new GridCellInfo { Column = c, Editor = c.RealColumnEdit } };
            CustomDrawCell?.Invoke(this, draw);
            e.CellStyle.BackColor = appearance.BackColor; e.CellStyle.ForeColor = appearance.ForeColor;
            e.Handled = draw.Handled;
        };
        grid.CellContextMenuStripNeeded += (s, e) => {
            var menu = new GridViewMenu(this);
            // A right click on a data cell gives GridMenuType.User here; DevExpress gives
            // GridMenuType.Row for a row, so a handler that waits for Row never sees it.
            var args = new PopupMenuShowingEventArgs(e.RowIndex < 0 ? GridMenuType.Column : GridMenuType.User, menu, CalcHitInfo(grid.PointToClient(Control.MousePosition)));
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && menu.Items.Count > 0) { var strip = new ContextMenuStrip(); strip.Items.AddRange(menu.Items.ToToolStripItems()); e.ContextMenuStrip = strip; }
        };
    }
    /// <summary>Where a point of the grid lies: which row and column.</summary>
    public GridHitInfo CalcHitInfo(Point point) {
        var info = new GridHitInfo { HitPoint = point, View = this };
        var hit = Grid?.HitTest(point.X, point.Y);
        if (hit == null) return info;
        info.Column = hit.ColumnIndex >= 0 ? Grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
        info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle;
        info.HitTest = hit.Type switch { DataGridViewHitTestType.Cell => GridHitTest.RowCell, DataGridViewHitTestType.ColumnHeader => GridHitTest.Column, DataGridViewHitTestType.RowHeader => GridHitTest.RowIndicator, DataGridViewHitTestType.TopLeftHeader => GridHitTest.ColumnButton, _ => GridHitTest.EmptyRow };
        return info;
    }
    public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
    public int[] GetSelectedRows() => Grid == null ? (IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : new int[0]) : Grid.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Concat(Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)).Where(IsValidRowHandle).Distinct().OrderBy(i => i).ToArray();
    public GridCell[] GetSelectedCells() => Grid == null ? new GridCell[0] : Grid.SelectedCells.Cast<DataGridViewCell>().Where(c => IsValidRowHandle(c.RowIndex)).Select(c => new GridCell(c.RowIndex, c.OwningColumn.Tag as GridColumn)).ToArray();
    /// <summary>The text the column's editor shows for the value.</summary>
    public string GetDisplayTextByColumnValue(GridColumn column, object value) => column.RealColumnEdit.GetDisplayText(value);
    public int SelectedRowsCount => GetSelectedRows().Length;
    public bool IsCellSelected(int rowHandle, GridColumn column) => GetSelectedCells().Any(c => c.RowHandle == rowHandle && c.Column == column);
    public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);
    public void SelectRow(int rowHandle) { if (Grid != null && rowHandle >= 0 && rowHandle < Grid.RowCount) Grid.Rows[rowHandle].Selected = true; }
    public void SelectAll() => Grid?.SelectAll();
    public void ClearSelection() => Grid?.ClearSelection();
    /// <summary>
    /// This does nothing unless the list is an IBindingList that allows new items, and the new row
    /// gets a plain index as its handle, not GridControl.NewItemRowHandle as in DevExpress.
    /// </summary>
    public void AddNewRow() { if (List is IBindingList list && list.AllowNew) { list.AddNew(); FocusedRowHandle = list.Count - 1; RaiseInitNewRow(list.Count - 1); } }
    public void DeleteRow(int rowHandle) { if (IsValidRowHandle(rowHandle) && RaiseRowDeleting(rowHandle)) RemoveRow(rowHandle); }
    public bool PostEditor() => Grid == null || !Grid.IsCurrentCellInEditMode || Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
    public override void CloseEditor() { if (Grid?.IsCurrentCellInEditMode == true) Grid.EndEdit(); }
    /// <summary>
    /// Both methods are empty, so SelectionChanged fires for each change made between them, where
    /// DevExpress holds it back until EndSelection.
    /// </summary>
    public void BeginSelection() { }
    public void EndSelection() { }
    /// <summary>Writes the rows (only the selected ones when OptionsPrint says so) with a caption line to a CSV file.</summary>
    public void ExportToCsv(string filePath, DevExpress.XtraPrinting.CsvExportOptionsEx options) {
        var columns = VisibleColumns;
        string Quote(string s) => options.QuoteStringsWithSeparators && (s.Contains(options.Separator) || s.Contains("\"") || s.Contains("\n")) ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
        string Cell(int r, DevExpress.XtraGrid.Columns.GridColumn c) => options.TextExportMode == DevExpress.XtraPrinting.TextExportMode.Text ? GetRowCellDisplayText(r, c) : Convert.ToString(GetRowCellValue(r, c));
        var rows = OptionsPrint.PrintSelectedRowsOnly ? GetSelectedRows().OrderBy(r => r).ToArray() : Enumerable.Range(0, DataRowCount).ToArray();
        var lines = new List<string> { string.Join(options.Separator, columns.Select(c => Quote(c.GetCaption() ?? ""))) };
        foreach (var r in rows) {
            var cells = columns.Select(c => Cell(r, c) ?? "").ToList();
            if (options.SkipEmptyRows && cells.All(string.IsNullOrEmpty)) continue;
            lines.Add(string.Join(options.Separator, cells.Select(Quote)));
        }
        System.IO.File.WriteAllLines(filePath, lines, options.Encoding);
    }
    public void ShowEditor() => Grid?.BeginEdit(true);
    public void ShowEditorByKey(KeyEventArgs e) => ShowEditor();
    /// <summary>
    /// This always returns true, where DevExpress returns false when the row could not be saved.
    /// </summary>
    public override bool UpdateCurrentRow() { CloseEditor(); (Grid?.BindingContext?[DataSource, GridControl.DataMember ?? ""] as CurrencyManager)?.EndCurrentEdit(); return true; }
    /// <summary>
    /// This is empty; in this stub only UpdateTotalSummary computes summary values, and only when
    /// it is called.
    /// </summary>
    public void UpdateSummary() { }
    /// <summary>
    /// BeginSort does nothing and EndSort only raises EndSorting, where DevExpress holds back
    /// re-sorting until EndSort.
    /// </summary>
    public void BeginSort() { }
    public void EndSort() => RaiseEndSorting();
    public string FindFilterText { get; set; } = "";
    /// <summary>
    /// The method only keeps the text and no rows are filtered, unlike DevExpress, which hides the
    /// rows that do not match.
    /// </summary>
    public void ApplyFindFilter(string filter) => FindFilterText = filter ?? "";
    public void ClearFindFilter() => FindFilterText = "";
    public void ClearColumnsFilter() => ActiveFilterString = "";
    public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; }
    public void BestFitColumns() => Grid?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
    /// <summary>
    /// These methods are empty and GetMasterRowExpanded gives false, since the stub shows no groups
    /// or detail views; DevExpress expands and collapses them.
    /// </summary>
    public void ExpandMasterRow(int rowHandle) { }
    public void CollapseAllDetails() { }
    public void CollapseAllGroups() { }
    public void ExpandAllGroups() { }
    public void ExpandGroupLevel(int level) { }
    public bool GetMasterRowExpanded(int rowHandle) => false;
    /// <summary>The stand-in shows no detail rows: it only tells the handlers.</summary>
    public void SetMasterRowExpanded(int rowHandle, bool expanded) => (expanded ? MasterRowExpanded : MasterRowCollapsed)?.Invoke(this, new CustomMasterRowEventArgs(rowHandle, 0));
    public void SetMasterRowExpandedEx(int rowHandle, int relationIndex, bool expanded) { }
    public bool GetRowExpanded(int rowHandle) => false;
    public void SetRowExpanded(int rowHandle, bool expanded) { }
    public void SetRowExpanded(int rowHandle, bool expanded, bool expandAllChildren) { }
    /// <summary>The grouping level of a row; the stand-in shows no group rows, so every row is at level 0.</summary>
    public int GetRowLevel(int rowHandle) => 0;
    /// <summary>The stand-in groups no rows, so no handle is a group row.</summary>
    public bool IsGroupRow(int rowHandle) => false;
    /// <summary>
    /// Computes the total (footer) summaries of the columns into their SummaryValue: Sum, Count and
    /// Average over the rows' values, Custom through CustomSummaryCalculate (Start, Calculate per
    /// row, Finalize, all as total summary). The stand-in draws no footer.
    /// </summary>
    public void UpdateTotalSummary() {
        foreach (var column in Columns.ToList())
            foreach (var item in column.Summary) {
                var values = Enumerable.Range(0, DataRowCount).Select(r => GetRowCellValue(r, item.FieldName ?? column.FieldName)).ToList();
                if (item.SummaryType == SummaryItemType.Custom) {
                    object total = null;
                    var start = new DevExpress.Data.CustomSummaryEventArgs(item, DevExpress.Data.CustomSummaryProcess.Start, true, GridControl.InvalidRowHandle, null);
                    CustomSummaryCalculate?.Invoke(this, start);
                    total = start.TotalValue;
                    foreach (var v in values) {
                        var calc = new DevExpress.Data.CustomSummaryEventArgs(item, DevExpress.Data.CustomSummaryProcess.Calculate, true, GridControl.InvalidRowHandle, v) { TotalValue = total };
                        CustomSummaryCalculate?.Invoke(this, calc);
                        total = calc.TotalValue;
                    }
                    var fin = new DevExpress.Data.CustomSummaryEventArgs(item, DevExpress.Data.CustomSummaryProcess.Finalize, true, GridControl.InvalidRowHandle, null) { TotalValue = total };
                    CustomSummaryCalculate?.Invoke(this, fin);
                    item.SummaryValue = fin.TotalValue;
                    continue;
                }
                var numbers = values.Where(v => v != null && v != DBNull.Value).Select(v => Convert.ToDecimal(v)).ToList();
                // Every type other than Count, Average and Custom falls to the sum, so Min and Max
                // also give the sum here, unlike DevExpress: for values 2, 5 and 7, a Max item
                // gets 14, not 7.
                item.SummaryValue = item.SummaryType switch {
                    SummaryItemType.Count => (object)values.Count,
                    SummaryItemType.Average => numbers.Count == 0 ? null : (object)numbers.Average(),
                    _ => numbers.Sum()
                };
            }
    }
    public bool IsMasterRow(int rowHandle) => false;
    public int GetRelationCount(int rowHandle) => 0;
    public int GetRelationIndex(int rowHandle, string relationName) => -1;
    public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
    public int GetDataRowHandleByGroupRowHandle(int rowHandle) => rowHandle;
    public int GetVisibleIndex(int rowHandle) => rowHandle;
    public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex;
    public int GetVisibleRowLevel(int rowVisibleIndex) => 0;
    public int GetNextVisibleRow(int rowVisibleIndex) => rowVisibleIndex + 1 < RowCount ? rowVisibleIndex + 1 : GridControl.InvalidRowHandle;
    public new GridViewInfo GetViewInfo() => new GridViewInfo(this);
    protected override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo() => GetViewInfo();
    /// <summary>Writes the shown rows and columns as tab-separated text, which spreadsheet programs open.</summary>
    public void ExportToXls(string filePath) {
        var columns = VisibleColumns;
        var lines = new List<string> { string.Join("\t", columns.Select(c => c.GetCaption())) };
        for (var r = 0; r < DataRowCount; r++) lines.Add(string.Join("\t", columns.Select(c => GetRowCellDisplayText(r, c))));
        System.IO.File.WriteAllLines(filePath, lines);
    }
    public event RowCellStyleEventHandler RowCellStyle;
    public event RowCellCustomDrawEventHandler CustomDrawCell;
    /// <summary>
    /// CustomDrawColumnHeader, CustomDrawFooterCell, CustomDrawGroupRow, CustomDrawRowIndicator,
    /// CustomRowCellEdit, CustomRowCellEditForEditing, EndGrouping, ParseFindPanelText,
    /// ShowFilterPopupListBox and the four MasterRowGet/MasterRowEmpty events are declared but
    /// never raised in this stub, so their handlers never run, unlike in DevExpress.
    /// </summary>
    public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
    public event FooterCellCustomDrawEventHandler CustomDrawFooterCell;
    public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
    public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
    public event CustomRowCellEditEventHandler CustomRowCellEdit;
    public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
    public event PopupMenuShowingEventHandler PopupMenuShowing;
    public event EventHandler EndGrouping;
    public event EventHandler ColumnPositionChanged;
    public event ParseFindPanelTextEventHandler ParseFindPanelText;
    /// <summary>Raised to compare two values of a column whose SortMode is Custom.</summary>
    public event DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler CustomColumnSort;
    public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
    public event MasterRowGetChildListEventHandler MasterRowGetChildList;
    public event MasterRowEmptyEventHandler MasterRowEmpty;
    public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
    public event RowClickEventHandler RowClick;
    public event RowCellClickEventHandler RowCellClick;
    public event RowStyleEventHandler RowStyle;
    /// <summary>The appearances the rows are drawn with.</summary>
    public GridViewAppearances PaintAppearance => Appearance;
    public event FilterPopupListBoxEventHandler ShowFilterPopupListBox;
    public event DevExpress.Data.CustomSummaryEventHandler CustomSummaryCalculate;
    public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
    /// <summary>The group row a row lies in; the stand-in shows no group rows.</summary>
    public int GetParentRowHandle(int rowHandle) => GridControl.InvalidRowHandle;
    public bool IsFirstRow => FocusedRowHandle == 0;
    public bool IsLastRow => FocusedRowHandle == RowCount - 1;
    /// <summary>Scrolls the grid so that the row is shown.</summary>
    public void MakeRowVisible(int rowHandle) { if (Grid == null || rowHandle < 0 || rowHandle >= Grid.RowCount) return; var first = Grid.FirstDisplayedScrollingRowIndex; var shown = Grid.DisplayedRowCount(false); if (rowHandle < first || rowHandle >= first + shown) Grid.FirstDisplayedScrollingRowIndex = rowHandle; }
    public event CustomMasterRowEventHandler MasterRowExpanded;
    public event CustomMasterRowEventHandler MasterRowCollapsed;
    public ScrollStyleFlags ScrollStyle { get; set; }
    /// <summary>Never hides the vertical scroll bar of the grid; Auto and Always show it when rows overflow.</summary>
    public ScrollVisibility VertScrollVisibility { get => vertScrollVisibility; set { vertScrollVisibility = value; if (Grid != null) Grid.ScrollBars = value == ScrollVisibility.Never ? ScrollBars.Horizontal : ScrollBars.Both; } }
    ScrollVisibility vertScrollVisibility = ScrollVisibility.Auto;
    /// <summary>The columns the rows are sorted by.</summary>
    public List<GridColumn> SortedColumns => Columns.Where(c => c.SortOrder != ColumnSortOrder.None).ToList();
}
