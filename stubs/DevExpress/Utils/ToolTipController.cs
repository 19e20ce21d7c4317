// Stand-in for DevExpress (DevExpress.Utils.ToolTipController): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ToolTipController : Component {
    public ToolTipController() { }
    public ToolTipController(IContainer container) { container?.Add(this); }
    public int AutoPopDelay { get; set; } = 5000;
    public ToolTipType ToolTipType { get; set; }
    public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
    public event ToolTipControllerBeforeShowEventHandler BeforeShow;
}
