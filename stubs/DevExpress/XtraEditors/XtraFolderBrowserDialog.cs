// Stand-in for DevExpress (DevExpress.XtraEditors.XtraFolderBrowserDialog): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>Chooses a folder with the Windows Forms folder dialog.</summary>
public class XtraFolderBrowserDialog : Component {
    public XtraFolderBrowserDialog() { }
    public XtraFolderBrowserDialog(IContainer container) { container.Add(this); }
    public string SelectedPath { get; set; } = "";
    public string Title { get; set; }
    public string Description { get; set; }
    public bool ShowNewFolderButton { get; set; } = true;
    public DialogResult ShowDialog() => ShowDialog(null);
    public DialogResult ShowDialog(IWin32Window owner) {
        using (var dialog = new FolderBrowserDialog { SelectedPath = SelectedPath, Description = Description ?? Title, ShowNewFolderButton = ShowNewFolderButton }) {
            var result = dialog.ShowDialog(owner);
            if (result == DialogResult.OK) SelectedPath = dialog.SelectedPath;
            return result;
        }
    }
}
