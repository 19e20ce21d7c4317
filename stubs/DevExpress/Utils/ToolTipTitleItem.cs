// Stand-in for DevExpress (DevExpress.Utils.ToolTipTitleItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ToolTipTitleItem : ToolTipItem {
}
