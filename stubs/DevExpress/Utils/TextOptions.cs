// Stand-in for DevExpress (DevExpress.Utils.TextOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class TextOptions {
    public HorzAlignment HAlignment { get; set; }
    public VertAlignment VAlignment { get; set; }
    public WordWrap WordWrap { get; set; }
}
