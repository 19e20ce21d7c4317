// Stand-in for DevExpress (DevExpress.XtraRichEdit.RichEditControl): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraRichEdit;

/// <summary>A rich text box; a right click opens its context menu after PopupMenuShowing.</summary>
public class RichEditControl : RichTextBox {
    protected override void OnMouseUp(MouseEventArgs e) {
        base.OnMouseUp(e);
        if (e.Button != MouseButtons.Right) return;
        var menu = new DXPopupMenu();
        var args = new PopupMenuShowingEventArgs(menu);
        PopupMenuShowing?.Invoke(this, args);
        if (!args.Cancel && menu.Items.Count > 0) menu.ShowPopup(this, e.Location);
    }
    public event PopupMenuShowingEventHandler PopupMenuShowing;
}
