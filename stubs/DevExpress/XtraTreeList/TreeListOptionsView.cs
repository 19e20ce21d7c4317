// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListOptionsView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

public class TreeListOptionsView {
    public bool AutoWidth { get; set; } = true;
    public TreeListBestFitNodes BestFitNodes { get; set; }
}
