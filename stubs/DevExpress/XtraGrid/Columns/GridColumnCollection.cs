// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnCollection): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns;

public class GridColumnCollection : Collection<GridColumn> {
    readonly ColumnView view;
    public GridColumnCollection(ColumnView view) { this.view = view; }
    public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    public GridColumn ColumnByFieldName(string fieldName) => this[fieldName];
    public GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
    public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName }; Add(c); return c; }
    public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
    public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
    protected override void InsertItem(int index, GridColumn item) { item.View = view; base.InsertItem(index, item); }
}
