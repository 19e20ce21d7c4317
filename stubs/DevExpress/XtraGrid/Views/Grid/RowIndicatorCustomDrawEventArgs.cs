// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowIndicatorCustomDrawEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid;

public class RowIndicatorCustomDrawEventArgs : RowObjectCustomDrawEventArgs {
    public RowIndicatorCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, IndicatorObjectInfoArgs info) : base(cache, bounds, appearance, rowHandle, info) { }
    public new IndicatorObjectInfoArgs Info => (IndicatorObjectInfoArgs)base.Info;
}
