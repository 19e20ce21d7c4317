// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.LayoutViewColumn): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Layout;

namespace DevExpress.XtraGrid.Columns;

/// <summary>A column of a layout view, shown in its field of each card.</summary>
public class LayoutViewColumn : GridColumn {
    public LayoutViewField LayoutViewField { get; set; }
}
