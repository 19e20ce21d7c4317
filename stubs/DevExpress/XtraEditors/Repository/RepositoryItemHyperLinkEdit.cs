// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemHyperLinkEdit : RepositoryItemTextEdit {
    public bool SingleClick { get; set; }
    protected override BaseEdit CreateEditorCore() => new HyperLinkEdit();
    /// <summary>Raises OpenLink; without a handler that marks it handled, the value is opened by the shell.</summary>
    internal void RaiseOpenLink(object sender, object value) {
        var e = new OpenLinkEventArgs(value);
        OpenLink?.Invoke(sender, e);
        if (!e.Handled && e.EditValue is string link && link.Length > 0) System.Diagnostics.Process.Start(link);
    }
    public event OpenLinkEventHandler OpenLink;
}
