// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Layout.LayoutView): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout;

public class LayoutView : ColumnView {
}
