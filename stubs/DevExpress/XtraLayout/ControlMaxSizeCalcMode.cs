// Stand-in for DevExpress (DevExpress.XtraLayout.ControlMaxSizeCalcMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public enum ControlMaxSizeCalcMode {
    UseControlMaximumSize, UseControlMaximumSizeIfNotZero, CombineControlMaximumSizeAndIItemMaxSize
}
