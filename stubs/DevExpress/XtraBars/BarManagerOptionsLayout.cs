// Stand-in for DevExpress (DevExpress.XtraBars.BarManagerOptionsLayout): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraBars;

public class BarManagerOptionsLayout : OptionsLayoutBase {
    public bool AllowSerializeBarSubItemChildren { get; set; } = true;
}
