// Stand-in for DevExpress (DevExpress.Utils.AppearanceOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class AppearanceOptions {
    public bool UseBackColor { get; set; }
    public bool UseForeColor { get; set; }
    public bool UseFont { get; set; }
    public bool UseTextOptions { get; set; }
}
