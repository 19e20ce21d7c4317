// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base;

public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs {
    public RowObjectCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, object info) : base(cache, bounds, appearance) { RowHandle = rowHandle; Info = info; }
    public int RowHandle { get; }
    public object Info { get; }
    public ObjectPainter Painter { get; set; }
}
