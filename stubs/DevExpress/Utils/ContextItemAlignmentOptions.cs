// Stand-in for DevExpress (DevExpress.Utils.ContextItemAlignmentOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ContextItemAlignmentOptions {
    public ContextItemPanel Panel { get; set; }
    public ContextItemPosition Position { get; set; }
}
