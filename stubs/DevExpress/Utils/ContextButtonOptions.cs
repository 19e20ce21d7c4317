// Stand-in for DevExpress (DevExpress.Utils.ContextButtonOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ContextButtonOptions {
    public Color BottomPanelColor { get; set; }
    public Color TopPanelColor { get; set; }
    public ContextAnimationType AnimationType { get; set; }
}
