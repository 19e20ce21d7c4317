// Stand-in for DevExpress (DevExpress.XtraBars.BarButtonItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarButtonItemLink : BarItemLink {
    public BarButtonItemLink(BarButtonItem item) : base(item) { }
    public new BarButtonItem Item => (BarButtonItem)base.Item;
    /// <summary>Opens the drop-down of the button at the mouse position.</summary>
    public void ShowPopup() { var form = Form.ActiveForm; if (Item.DropDownControl != null && form != null) Item.DropDownControl.Show(Item.Manager, form, form.PointToClient(Control.MousePosition)); }
}
