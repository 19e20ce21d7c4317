// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileView): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;

namespace DevExpress.XtraGrid.Views.Tile;

public class TileView : ColumnView {
    public TileViewHitInfo CalcHitInfo(Point point) => new TileViewHitInfo();
    public TileViewColumns ColumnSet { get; } = new TileViewColumns();
    public DevExpress.Utils.ContextItemCollection ContextButtons { get; } = new DevExpress.Utils.ContextItemCollection();
    public DevExpress.Utils.ContextButtonOptions ContextButtonOptions { get; } = new DevExpress.Utils.ContextButtonOptions();
    public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();
    public TileViewAppearances Appearance { get; } = new TileViewAppearances();
    public void BeginSort() { }
    public void EndSort() => RaiseEndSorting();
    public TileViewOptionsKanban OptionsKanban { get; } = new TileViewOptionsKanban();
    public TileViewOptionsHtmlTemplate OptionsHtmlTemplate { get; } = new TileViewOptionsHtmlTemplate();
    public List<DevExpress.XtraEditors.TableLayout.TableColumnDefinition> TileColumns { get; } = new List<DevExpress.XtraEditors.TableLayout.TableColumnDefinition>();
    public List<DevExpress.XtraEditors.TableLayout.TableRowDefinition> TileRows { get; } = new List<DevExpress.XtraEditors.TableLayout.TableRowDefinition>();
    public List<TileViewItemElement> TileTemplate { get; } = new List<TileViewItemElement>();
    public event DevExpress.Utils.ContextItemClickEventHandler ContextButtonClick;
    public event TileViewItemCustomizeEventHandler ItemCustomize;
    public event TileViewItemClickEventHandler ItemClick;
    public event TileViewContextButtonCustomizeEventHandler ContextButtonCustomize;
    public event BeforeItemDropEventHandler BeforeItemDrop;
    public event DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventHandler EditFormHidden;
    /// <summary>The values of the group column the tiles are grouped by: the Kanban groups, else the values the rows hold. The group row handle of group i is -(i + 1).</summary>
    List<object> GroupValues() { if (OptionsKanban.Groups.Count > 0) return OptionsKanban.Groups.Select(g => g.GroupValue).ToList(); var column = ColumnSet.GroupColumn; var values = new List<object>(); if (column != null) for (var i = 0; i < RowCount; i++) { var v = GetRowCellValue(i, column); if (!values.Contains(v)) values.Add(v); } return values; }
    List<int> ChildRows(int groupRowHandle) { var values = GroupValues(); var index = -groupRowHandle - 1; var column = ColumnSet.GroupColumn; var rows = new List<int>(); if (column == null || index < 0 || index >= values.Count) return rows; for (var i = 0; i < RowCount; i++) if (Equals(GetRowCellValue(i, column), values[index])) rows.Add(i); return rows; }
    public int GetChildRowCount(int groupRowHandle) => ChildRows(groupRowHandle).Count;
    public int GetChildRowHandle(int groupRowHandle, int childIndex) { var rows = ChildRows(groupRowHandle); return childIndex >= 0 && childIndex < rows.Count ? rows[childIndex] : GridControl.InvalidRowHandle; }
    /// <summary>The stand-in has no edit form of its own: it tells the handlers that the form closed unchanged.</summary>
    public void ShowEditForm() => EditFormHidden?.Invoke(this, new DevExpress.XtraGrid.Views.Grid.EditFormHiddenEventArgs(FocusedRowHandle, DevExpress.XtraGrid.Views.Grid.EditFormResult.Cancel, null));
    /// <summary>Removes the row of the tile from the data source.</summary>
    public void DeleteRow(int rowHandle) { if (IsValidRowHandle(rowHandle) && RaiseRowDeleting(rowHandle)) List.RemoveAt(rowHandle); }
}
