// Stand-in for DevExpress (DevExpress.XtraBars.PopupControlContainer): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars;

/// <summary>
/// This stub hosts itself in a Windows Forms tool strip drop-down; Show ignores its menu manager
/// argument.
/// </summary>
public class PopupControlContainer : PanelControl, DevExpress.XtraEditors.IDXDropDownControl {
    ToolStripDropDown dropDown;
    public PopupControlContainer() { }
    public PopupControlContainer(IContainer container) { container?.Add(this); }
    public BarManager Manager { get; set; }
    /// <summary>The link whose drop-down opened the popup.</summary>
    public BarItemLink Activator { get; private set; }
    public void ShowPopup(Point screenPosition) => ShowPopup(screenPosition, null);
    public void ShowPopup(Point screenPosition, BarItemLink activator) { Activator = activator; dropDown = new ToolStripDropDown(); dropDown.Items.Add(new ToolStripControlHost(this) { AutoSize = false, Size = Size }); dropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty); Popup?.Invoke(this, EventArgs.Empty); dropDown.Show(screenPosition); }
    public event EventHandler Popup;
    public event EventHandler CloseUp;
    public void HidePopup() => dropDown?.Close();
    public void Show(DevExpress.Utils.Menu.IDXMenuManager manager, Control control, Point pos) => ShowPopup(control.PointToScreen(pos));
}
