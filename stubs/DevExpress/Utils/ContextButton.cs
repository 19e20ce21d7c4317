// Stand-in for DevExpress (DevExpress.Utils.ContextButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ContextButton : ContextItem {
    public string Caption { get; set; }
}
