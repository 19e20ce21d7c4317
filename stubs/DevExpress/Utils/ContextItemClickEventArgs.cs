// Stand-in for DevExpress (DevExpress.Utils.ContextItemClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ContextItemClickEventArgs : EventArgs {
    public ContextItemClickEventArgs(ContextItem item, object dataItem) { Item = item; DataItem = dataItem; }
    public ContextItem Item { get; }
    public object DataItem { get; }
}
