// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.OptionsLayoutBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class OptionsLayoutBase {
    public string LayoutVersion { get; set; } = "";
}
