// Stand-in for DevExpress (DevExpress.XtraEditors.PopupBaseEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class PopupBaseEdit : ButtonEdit, IPopupControl {
    ToolStripDropDown dropDown;
    public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBase();
    public virtual bool IsPopupOpen => dropDown?.Visible == true;
    protected override void OnButtonClick(ButtonPressedEventArgs e) { if (e.Button.Kind == ButtonPredefines.Combo || e.Button.Kind == ButtonPredefines.DropDown) ShowPopup(); }
    /// <summary>The control shown in the drop-down; editors with a drop-down of their own have none.</summary>
    protected virtual Control GetPopupContent() => null;
    public virtual void ShowPopup() {
        var args = new CancelEventArgs();
        Properties.RaiseQueryPopUp(this, args);
        if (args.Cancel) return;
        var content = GetPopupContent();
        if (content != null) {
            dropDown = new ToolStripDropDown { AutoClose = true };
            dropDown.Items.Add(new ToolStripControlHost(content) { AutoSize = false, Size = content.Size });
            // Closing raises QueryCloseUp but ignores its Cancel, since the drop-down is already
            // shut; in DevExpress, Cancel keeps the popup open.
            dropDown.Closed += (s, e) => RaiseClosed(PopupCloseMode.Normal);
            dropDown.Show(this, new Point(0, Height));
        }
        Properties.RaisePopup(this, EventArgs.Empty);
    }
    public virtual void ClosePopup() => dropDown?.Close();
    protected override Control GetPopupWindow() => dropDown;
    /// <summary>
    /// Close events still report PopupCloseMode.Normal here, where DevExpress reports Cancel.
    /// </summary>
    public void CancelPopup() => dropDown?.Close(ToolStripDropDownCloseReason.CloseCalled);
    /// <summary>Raises the events of a closing drop-down.</summary>
    protected void RaiseClosed(PopupCloseMode mode) { Properties.RaiseQueryCloseUp(this, new CancelEventArgs()); Properties.RaiseCloseUp(this, new CloseUpEventArgs(EditValue, mode)); Properties.RaiseClosed(this, new ClosedEventArgs(mode)); }
    public event CancelEventHandler QueryPopUp { add => Properties.QueryPopUp += value; remove => Properties.QueryPopUp -= value; }
    public event EventHandler Popup { add => Properties.Popup += value; remove => Properties.Popup -= value; }
    public event CancelEventHandler QueryCloseUp { add => Properties.QueryCloseUp += value; remove => Properties.QueryCloseUp -= value; }
    public event CloseUpEventHandler CloseUp { add => Properties.CloseUp += value; remove => Properties.CloseUp -= value; }
    public event ClosedEventHandler Closed { add => Properties.Closed += value; remove => Properties.Closed -= value; }
}
