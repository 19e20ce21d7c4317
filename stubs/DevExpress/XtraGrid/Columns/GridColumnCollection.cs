// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns;

public class GridColumnCollection : Collection<GridColumn> {
    readonly ColumnView view;
    public GridColumnCollection(ColumnView view) { this.view = view; }
    public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    public GridColumn ColumnByFieldName(string fieldName) => this[fieldName];
    public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName }; Add(c); return c; }
    public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
    protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); }
}
