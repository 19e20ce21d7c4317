// Stand-in for DevExpress (DevExpress.Utils.WaitDialog): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.Utils;

public class WaitDialog : XtraForm {
}
