// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout.LayoutViewField): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Layout;

/// <summary>The place of a column's value in a card.</summary>
public class LayoutViewField : DevExpress.XtraLayout.LayoutControlItem {
    public int EditorPreferredWidth { get; set; }
}
