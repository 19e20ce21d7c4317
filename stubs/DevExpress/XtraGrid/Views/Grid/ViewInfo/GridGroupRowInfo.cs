// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

/// <summary>
/// Holds the cache, column, bounds and group text passed in; Graphics is read from that cache.
/// </summary>
public class GridGroupRowInfo {
    public GridGroupRowInfo(GraphicsCache cache, GridColumn column, Rectangle dataBounds, Rectangle buttonBounds, string groupValueText) { Cache = cache; Column = column; DataBounds = dataBounds; ButtonBounds = buttonBounds; GroupValueText = groupValueText; }
    public GraphicsCache Cache { get; }
    public Graphics Graphics => Cache.Graphics;
    public GridColumn Column { get; }
    public Rectangle DataBounds { get; }
    public Rectangle ButtonBounds { get; }
    public string GroupValueText { get; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
}
