// Stand-in for DevExpress (DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking.Helpers;

public enum HidePanelsImmediatelyMode {
    Default, Always, Never
}
