// Stand-in for DevExpress (DevExpress.Utils.LayoutAllowEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class LayoutAllowEventArgs : EventArgs {
    public LayoutAllowEventArgs(string previousVersion) { PreviousVersion = previousVersion; }
    public string PreviousVersion { get; }
    public bool Allow { get; set; } = true;
}
