// Stand-in for DevExpress (DevExpress.XtraEditors.BaseButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class BaseButton : Button {
    public IStyleController StyleController { get; set; }
}
