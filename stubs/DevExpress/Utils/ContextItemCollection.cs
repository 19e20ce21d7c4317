// Stand-in for DevExpress (DevExpress.Utils.ContextItemCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ContextItemCollection : List<ContextItem> {
}
