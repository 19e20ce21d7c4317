// Stand-in for DevExpress (DevExpress.Utils.KeyShortcut): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class KeyShortcut {
    public KeyShortcut(Keys key) { Key = key; }
    public Keys Key { get; }
}
