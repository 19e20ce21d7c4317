// Stand-in for DevExpress (DevExpress.XtraEditors.XtraUserControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class XtraUserControl : UserControl {
}
