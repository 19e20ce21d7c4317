// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedViewController): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed;

/// <summary>
/// ShowWindowsDialog in this stub only shows a plain list of document forms; a double-click
/// activates one and closes the list.
/// </summary>
public class TabbedViewController {
    readonly TabbedView view;
    public TabbedViewController(TabbedView view) { this.view = view; }
    public void Float(BaseDocument document, Point location) => view.Float(document, location);
    public void Float(BaseDocument document) => view.Float(document, document?.Form?.Location ?? Point.Empty);
    public void Dock(BaseDocument document) => view.Dock(document);
    public void DockAll() { foreach (var document in view.FloatDocuments) view.Dock(document); }
    /// <summary>Lists the open documents; choosing one activates it.</summary>
    public void ShowWindowsDialog() {
        var documents = view.Documents.Concat(view.FloatDocuments).Where(d => d.Form != null).ToList();
        using (var dialog = new Form { Text = "Fenster", StartPosition = FormStartPosition.CenterParent, Size = new Size(400, 300) }) {
            var list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Text" };
            list.Items.AddRange(documents.Select(d => (object)d.Form).ToArray());
            list.DoubleClick += (s, e) => { (list.SelectedItem as Form)?.Activate(); dialog.Close(); };
            dialog.Controls.Add(list);
            dialog.ShowDialog(view.Manager?.MdiParent);
        }
    }
}
