// Stand-in for DevExpress (DevExpress.XtraNavBar.LinkSelectionModeType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public enum LinkSelectionModeType {
    None,
    OneInGroup,
    OneInControl,
    OneInGroupAndAllowAutoSelect
}
