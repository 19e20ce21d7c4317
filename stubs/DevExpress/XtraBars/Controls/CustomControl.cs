// Stand-in for DevExpress (DevExpress.XtraBars.Controls.CustomControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Controls;

/// <summary>The base of the bar controls: the bar manager they belong to.</summary>
public class CustomControl : Panel {
    public BarManager Manager { get; set; }
}
