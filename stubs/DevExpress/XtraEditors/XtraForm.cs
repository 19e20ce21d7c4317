// Stand-in for DevExpress (DevExpress.XtraEditors.XtraForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class XtraForm : Form {
    public bool CloseBox { get; set; } = true;
    public FormIconOptions IconOptions => iconOptions ??= new FormIconOptions(this);
    FormIconOptions iconOptions;
    public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
}
