// Stand-in for DevExpress (DevExpress.XtraEditors.Popup.PopupBaseForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Popup;

public class PopupBaseForm : XtraForm {
    public PopupBaseForm(PopupBaseEdit ownerEdit) { OwnerEdit = ownerEdit; FormBorderStyle = FormBorderStyle.None; ShowInTaskbar = false; }
    public PopupBaseEdit OwnerEdit { get; }
}
