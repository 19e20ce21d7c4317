// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid.Views.Grid;

public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
