// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ColumnView): plain Windows Forms, no look and feel of its own.
using System.Collections;
using System.Data;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Base;

public class ColumnView : BaseView {
    /// <summary>The rules of conditional formatting; the stand-in keeps them but does not apply them.</summary>
    public DevExpress.XtraGrid.GridFormatRuleCollection FormatRules { get; } = new DevExpress.XtraGrid.GridFormatRuleCollection();
    public ColumnView() { Columns = new GridColumnCollection(this); }
    /// <summary>
    /// Each read makes a new CurrencyDataController, unlike DevExpress, where this property returns
    /// the view's one data controller. Anything kept in one instance is therefore not seen through
    /// the next read.
    /// </summary>
    public DataController DataController => new CurrencyDataController(this);
    public GridColumnCollection Columns { get; }
    internal override IEnumerable<KeyValuePair<string, object>> LayoutParts => Columns.Select(c => new KeyValuePair<string, object>(string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name, c));
    public List<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
    public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
    public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
    public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
    /// <summary>The handle of a row of the data source, or GridControl.InvalidRowHandle.</summary>
    public int FindRow(object row) { var i = row == null ? -1 : List.IndexOf(row); if (i < 0 && row is DataRow dr) i = List.Cast<object>().ToList().FindIndex(r => (r as DataRowView)?.Row == dr); return i < 0 ? GridControl.InvalidRowHandle : i; }
    public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
    /// <summary>
    /// This is a plain string here, and setting it does not itself filter the rows or raise
    /// ColumnFilterChanged, unlike DevExpress, where assigning ActiveFilterString applies the
    /// filter.
    /// </summary>
    public string ActiveFilterString { get; set; } = "";
    public ViewFilter ActiveFilter { get; } = new ViewFilter();
    public BaseEdit ActiveEditor { get; internal set; }
    public virtual GridColumn FocusedColumn { get; set; }
    public virtual int FocusedRowHandle { get; set; } = GridControl.InvalidRowHandle;
    /// <summary>The rows of the data source, in the order the grid shows them.</summary>
    internal IList List => DataSourceHelper.GetList(DataSource, GridControl?.DataMember);
    internal PropertyDescriptorCollection ItemProperties => DataSourceHelper.GetItemProperties(List);
    internal Type GetFieldType(string fieldName) => ItemProperties.Find(fieldName, false)?.PropertyType;
    public int DataRowCount => List.Count;
    public override int RowCount => List.Count;
    public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < List.Count;
    /// <summary>Takes the row out of the grid's selection.</summary>
    public void UnselectRow(int rowHandle) { var grid = GridControl?.Grid; if (grid != null && rowHandle >= 0 && rowHandle < grid.RowCount) grid.Rows[rowHandle].Selected = false; }
    public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? List[rowHandle] : null;
    public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
    public object GetFocusedRow() => GetRow(FocusedRowHandle);
    public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
    public object FocusedRowObject => GetFocusedRow();
    /// <summary>
    /// A row handle here is just the index in the data source list, so the argument comes back
    /// unchanged. In DevExpress, handles follow the view's sorting and filtering, and group rows
    /// have negative handles.
    /// </summary>
    public int GetRowHandle(int listSourceRow) => listSourceRow;
    public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
    /// <summary>An unbound column gets its value from CustomUnboundColumnData.</summary>
    public object GetRowCellValue(int rowHandle, GridColumn column) {
        if (column == null) return null;
        if (column.UnboundDataType == typeof(void)) return GetRowCellValue(rowHandle, column.FieldName);
        var e = new CustomColumnDataEventArgs(column, rowHandle, null);
        CustomUnboundColumnData?.Invoke(this, e);
        return e.Value;
    }
    /// <summary>The handle of the first row whose field holds the value, else InvalidRowHandle.</summary>
    public int LocateByValue(string fieldName, object value) { for (var i = 0; i < List.Count; i++) if (Equals(GetRowCellValue(i, fieldName), value)) return i; return GridControl.InvalidRowHandle; }
    /// <summary>The handle of the first row from startRowHandle on whose column value equals the value, else InvalidRowHandle.</summary>
    public int LocateByValue(int startRowHandle, GridColumn column, object value) { for (var i = Math.Max(0, startRowHandle); i < List.Count; i++) if (Equals(GetRowCellValue(i, column), value)) return i; return GridControl.InvalidRowHandle; }
    /// <summary>
    /// This overload reads only the row object's own property. For an unbound column's field name
    /// it raises no CustomUnboundColumnData, and it gives null unless the row has a property of
    /// that name. DevExpress resolves unbound fields here too.
    /// </summary>
    public object GetRowCellValue(int rowHandle, string fieldName) { var row = GetRow(rowHandle); return row == null ? null : TypeDescriptor.GetProperties(row).Find(fieldName, false)?.GetValue(row); }
    /// <summary>
    /// The text comes from the column's editor settings alone. This method neither raises
    /// CustomColumnDisplayText nor reads the column's DisplayFormat, whereas DevExpress raises that
    /// event for the text it displays.
    /// </summary>
    public string GetRowCellDisplayText(int rowHandle, GridColumn column) => column.RealColumnEdit.GetDisplayText(GetRowCellValue(rowHandle, column));
    public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns[fieldName]);
    public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
    public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
    /// <summary>The value of the focused cell (null without a focused column).</summary>
    public object GetFocusedValue() => FocusedColumn == null ? null : GetFocusedRowCellValue(FocusedColumn);
    public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(FocusedRowHandle, column);
    /// <summary>Writes a value into the row and raises CellValueChanged.</summary>
    public virtual void SetRowCellValue(int rowHandle, GridColumn column, object value) {
        var row = GetRow(rowHandle);
        var property = row == null ? null : TypeDescriptor.GetProperties(row).Find(column.FieldName, false);
        if (property == null || property.IsReadOnly) return;
        var oldValue = property.GetValue(row);
        property.SetValue(row, value ?? (property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null ? Activator.CreateInstance(property.PropertyType) : null));
        CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value, oldValue));
    }
    public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns[fieldName], value);
    public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);
    public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);
    /// <summary>Makes a column for each field of the data source.</summary>
    public override void PopulateColumns() => PopulateColumns(DataSource);
    public void PopulateColumns(object dataSource) {
        Columns.Clear();
        var i = 0;
        foreach (PropertyDescriptor p in DataSourceHelper.GetItemProperties(DataSourceHelper.GetList(dataSource, "")))
            if (p.IsBrowsable) Columns.Add(new GridColumn { FieldName = p.Name, Caption = p.DisplayName, VisibleIndex = i++ });
    }
    /// <summary>Deletes the selected rows, last first, each after RowDeleting.</summary>
    public void DeleteSelectedRows() { foreach (var r in (this as GridView)?.GetSelectedRows().AsEnumerable().Reverse() ?? new[] { FocusedRowHandle }) if (IsValidRowHandle(r) && RaiseRowDeleting(r)) RemoveRow(r); }
    /// <summary>Removes a row of the data source and raises RowDeleted.</summary>
    internal void RemoveRow(int rowHandle) { var row = GetRow(rowHandle); List.RemoveAt(rowHandle); RaiseRowDeleted(rowHandle, row); }
    internal void RaiseRowDeleted(int rowHandle, object row) => RowDeleted?.Invoke(this, new RowDeletedEventArgs(rowHandle, row));
    internal void RaiseEndSorting() => EndSorting?.Invoke(this, EventArgs.Empty);
    public event RowDeletedEventHandler RowDeleted;
    public event EventHandler EndSorting;
    public void CancelUpdateCurrentRow() => (GridControl?.BindingContext?[DataSource, GridControl.DataMember ?? ""] as CurrencyManager)?.CancelCurrentEdit();
    public event CellValueChangedEventHandler CellValueChanged;
    public event CustomColumnDataEventHandler CustomUnboundColumnData;
    public event FocusedRowChangedEventHandler FocusedRowChanged;
    public event FocusedColumnChangedEventHandler FocusedColumnChanged;
    public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
    public event InitNewRowEventHandler InitNewRow;
    public event ValidateRowEventHandler ValidateRow;
    public event RowDeletingEventHandler RowDeleting;
    public event CancelEventHandler ShowingEditor;
    public event EventHandler ShownEditor;
    public event EventHandler HiddenEditor;
    public event BaseContainerValidateEditorEventHandler ValidatingEditor;
    public event InvalidValueExceptionEventHandler InvalidValueException;
    public event InvalidRowExceptionEventHandler InvalidRowException;
    /// <summary>Lets the handlers word the error of a row that could not be written; the text is shown to the user.</summary>
    internal void RaiseInvalidRowException(int rowHandle, Exception exception) { var e = new InvalidRowExceptionEventArgs(rowHandle, exception, exception.Message); InvalidRowException?.Invoke(this, e); if (!string.IsNullOrEmpty(e.ErrorText)) MessageBox.Show(e.ErrorText); }
    public event RowFilterEventHandler CustomRowFilter;
    public event EventHandler ColumnFilterChanged;
    public event SubstituteFilterEventHandler SubstituteFilter;
    public event EventHandler RowCountChanged;
    internal void RaiseCellValueChanged(CellValueChangedEventArgs e) => CellValueChanged?.Invoke(this, e);
    internal void RaiseFocusedRowChanged(int focused) { FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(focused)); FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(focused, GetRow(focused))); }
    internal void RaiseRowUpdated(int rowHandle) => RowUpdated?.Invoke(this, new RowObjectEventArgs(rowHandle, GetRow(rowHandle)));
    public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
    public event RowObjectEventHandler RowUpdated;
    internal void RaiseFocusedColumnChanged(GridColumn focused) => FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(focused));
    internal void RaiseCustomColumnDisplayText(CustomColumnDisplayTextEventArgs e) => CustomColumnDisplayText?.Invoke(this, e);
    internal void RaiseInitNewRow(int rowHandle) => InitNewRow?.Invoke(this, new InitNewRowEventArgs(rowHandle));
    internal bool RaiseValidateRow(int rowHandle) { var e = new ValidateRowEventArgs(rowHandle, GetRow(rowHandle)); ValidateRow?.Invoke(this, e); return e.Valid; }
    internal bool RaiseRowDeleting(int rowHandle) { var e = new RowDeletingEventArgs(rowHandle, GetRow(rowHandle)); RowDeleting?.Invoke(this, e); return !e.Cancel; }
    internal bool RaiseShowingEditor() { var e = new CancelEventArgs(); ShowingEditor?.Invoke(this, e); return !e.Cancel; }
    internal void RaiseShownEditor() => ShownEditor?.Invoke(this, EventArgs.Empty);
    internal void RaiseHiddenEditor() => HiddenEditor?.Invoke(this, EventArgs.Empty);
    internal bool RaiseValidatingEditor(object value) { var e = new BaseContainerValidateEditorEventArgs(value); ValidatingEditor?.Invoke(this, e); return e.Valid; }
    internal bool RaiseCustomRowFilter(int listSourceRow) { var e = new RowFilterEventArgs(listSourceRow); CustomRowFilter?.Invoke(this, e); return !e.Handled || e.Visible; }
    internal void RaiseRowCountChanged() => RowCountChanged?.Invoke(this, EventArgs.Empty);
    public ColumnViewOptionsSelection OptionsSelection => optionsSelection ??= CreateOptionsSelection();
    ColumnViewOptionsSelection optionsSelection;
    protected virtual ColumnViewOptionsSelection CreateOptionsSelection() => new ColumnViewOptionsSelection();
}
