// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemPopupBase): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemPopupBase : RepositoryItemButtonEdit {
    public RepositoryItemPopupBase() { Buttons.Add(new EditorButton(ButtonPredefines.Combo)); }
    public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
    public KeyShortcut CloseUpKey { get; set; }
    public DefaultBoolean AllowDropDownWhenReadOnly { get; set; }
    protected override BaseEdit CreateEditorCore() => new PopupBaseEdit();
    public event CancelEventHandler QueryPopUp;
    public event EventHandler Popup;
    public event CancelEventHandler QueryCloseUp;
    public event CloseUpEventHandler CloseUp;
    public event ClosedEventHandler Closed;
    internal void RaiseQueryPopUp(object sender, CancelEventArgs e) => QueryPopUp?.Invoke(sender, e);
    internal void RaisePopup(object sender, EventArgs e) => Popup?.Invoke(sender, e);
    internal void RaiseQueryCloseUp(object sender, CancelEventArgs e) => QueryCloseUp?.Invoke(sender, e);
    internal void RaiseCloseUp(object sender, CloseUpEventArgs e) => CloseUp?.Invoke(sender, e);
    internal void RaiseClosed(object sender, ClosedEventArgs e) => Closed?.Invoke(sender, e);
}
