// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridGroupSummaryItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridGroupSummaryItemCollection : Collection<GridGroupSummaryItem> {
    /// <summary>The item of the field, or null.</summary>
    public GridGroupSummaryItem this[string fieldName] => this.FirstOrDefault(i => i.FieldName == fieldName);
    public void AddRange(GridSummaryItem[] items) { foreach (var i in items.OfType<GridGroupSummaryItem>()) Add(i); }
    public GridGroupSummaryItem Add(SummaryItemType type, string fieldName, GridColumn showInColumn, string format) { var i = new GridGroupSummaryItem { SummaryType = type, FieldName = fieldName, ShowInGroupColumnFooter = showInColumn, DisplayFormat = format }; Add(i); return i; }
}
