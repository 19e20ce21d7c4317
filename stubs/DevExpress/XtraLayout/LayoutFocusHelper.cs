// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutFocusHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutFocusHelper {
    public object SelectedComponent { get; set; }
    internal LayoutControl Owner { get; set; }
    /// <summary>Focuses the first control of the layout in tab order.</summary>
    public void FocusFirst() => Owner?.SelectNextControl(null, true, true, true, false);
    /// <summary>The first control of the layout in tab order, or null.</summary>
    public Control GetFirstControl() => Owner?.GetNextControl(null, true);
    /// <summary>The control after the given one in tab order, or null.</summary>
    public Control GetNextControl(Control control) => Owner?.GetNextControl(control, true);
}
