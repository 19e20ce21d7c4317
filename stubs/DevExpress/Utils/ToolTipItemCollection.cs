// Stand-in for DevExpress (DevExpress.Utils.ToolTipItemCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

[Serializable]
public class ToolTipItemCollection : System.Collections.ObjectModel.Collection<ToolTipItem> {
    public ToolTipItem Add(string text) { var item = new ToolTipItem { Text = text }; Add(item); return item; }
    public ToolTipTitleItem AddTitle(string text) { var item = new ToolTipTitleItem { Text = text }; Add(item); return item; }
}
