// Stand-in for DevExpress (DevExpress.Utils.ContextAnimationType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum ContextAnimationType {
    Default,
    None,
    OpacityAnimation,
    OutAnimation
}
