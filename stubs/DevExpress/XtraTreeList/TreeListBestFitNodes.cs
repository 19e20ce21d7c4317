// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListBestFitNodes): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public enum TreeListBestFitNodes {
    Default, Visible, All
}
