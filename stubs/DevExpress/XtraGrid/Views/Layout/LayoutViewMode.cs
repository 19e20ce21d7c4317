// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout.LayoutViewMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Layout;

/// <summary>How the cards are arranged.</summary>
public enum LayoutViewMode {
    SingleRecord,
    Row,
    Column,
    MultiRow,
    MultiColumn,
    Carousel,
}
