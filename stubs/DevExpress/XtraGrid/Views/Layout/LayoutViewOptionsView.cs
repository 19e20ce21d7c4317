// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout.LayoutViewOptionsView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Layout;

/// <summary>How a layout view shows its cards.</summary>
public class LayoutViewOptionsView {
    public LayoutViewMode ViewMode { get; set; }
}
