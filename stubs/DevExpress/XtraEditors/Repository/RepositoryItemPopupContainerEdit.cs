// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase {
    public PopupContainerControl PopupControl { get; set; }
    public bool UsePopupControlMinSize { get; set; }
    protected override BaseEdit CreateEditorCore() => new PopupContainerEdit();
    internal object RaiseQueryResultValue(object sender, object value) { var e = new DevExpress.XtraEditors.Controls.QueryResultValueEventArgs(value); QueryResultValue?.Invoke(sender, e); return e.Value; }
    /// <summary>Asks for the value the popup gives when it closes.</summary>
    public event DevExpress.XtraEditors.Controls.QueryResultValueEventHandler QueryResultValue;
    public bool CloseOnLostFocus { get; set; } = true;
    public bool CloseOnOuterMouseClick { get; set; } = true;
    public bool ShowPopupCloseButton { get; set; } = true;
}
