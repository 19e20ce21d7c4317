// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout.LayoutViewCard): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Layout;

/// <summary>A card of a layout view: the group of the fields of one row.</summary>
public class LayoutViewCard : DevExpress.XtraLayout.LayoutControlGroup {
}
