// Stand-in for DevExpress (DevExpress.XtraBars.BarShortcut): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>The key combination that clicks a bar item.</summary>
public class BarShortcut {
    public BarShortcut(Keys key) { Key = key; }
    public Keys Key { get; }
}
