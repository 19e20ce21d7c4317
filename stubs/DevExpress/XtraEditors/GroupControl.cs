// Stand-in for DevExpress (DevExpress.XtraEditors.GroupControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class GroupControl : PanelControl {
}
