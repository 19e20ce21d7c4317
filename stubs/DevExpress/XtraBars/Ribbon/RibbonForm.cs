// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonForm): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon;

public class RibbonForm : XtraForm {
    public RibbonControl Ribbon { get; set; }
}
