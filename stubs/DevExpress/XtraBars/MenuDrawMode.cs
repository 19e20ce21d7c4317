// Stand-in for DevExpress (DevExpress.XtraBars.MenuDrawMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum MenuDrawMode {
    Default,
    SmallImagesText
}
