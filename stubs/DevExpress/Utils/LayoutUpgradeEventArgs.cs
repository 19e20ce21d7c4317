// Stand-in for DevExpress (DevExpress.Utils.LayoutUpgradeEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class LayoutUpgradeEventArgs : EventArgs {
    public LayoutUpgradeEventArgs(string previousVersion) { PreviousVersion = previousVersion; }
    public string PreviousVersion { get; }
}
