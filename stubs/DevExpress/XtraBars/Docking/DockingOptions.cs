// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockingOptions): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Docking.Helpers;

namespace DevExpress.XtraBars.Docking;

/// <summary>The settings the panels of a dock manager are shown with; kept as set.</summary>
public class DockingOptions {
    public HidePanelsImmediatelyMode HidePanelsImmediately { get; set; }
    public bool HideImmediatelyOnAutoHide { get; set; }
    public bool ShowCloseButton { get; set; } = true;
    public bool ShowMaximizeButton { get; set; } = true;
    public bool ShowCaptionImage { get; set; }
    public bool FloatOnDblClick { get; set; } = true;
    public DevExpress.Utils.DefaultBoolean FloatPanelsAlwaysOnTop { get; set; }
    public DevExpress.Utils.Controls.SnapMode SnapMode { get; set; }
    public bool AllowRestoreToAutoHideContainer { get; set; }
}
