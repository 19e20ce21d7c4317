// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridHitInfo {
    public Point HitPoint { get; set; }
    public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
    public GridColumn Column { get; set; }
    public GridHitTest HitTest { get; set; }
    public DevExpress.XtraGrid.Views.Grid.GridView View { get; set; }
    /// <summary>The row under the point, or null outside the rows.</summary>
    public GridRowInfo RowInfo => RowHandle == GridControl.InvalidRowHandle ? null : new GridRowInfo { RowHandle = RowHandle };
    public bool InRowCell => HitTest == GridHitTest.RowCell;
    public bool InRow => HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator;
    public bool InDataRow => InRow && RowHandle >= 0;
    public bool InGroupRow => HitTest == GridHitTest.RowGroup;
    public bool InColumn => HitTest == GridHitTest.Column;
}
