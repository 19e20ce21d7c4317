// Stand-in for DevExpress (DevExpress.XtraGrid.Editors.SearchEditLookUpPopup): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid.Editors;

public class SearchEditLookUpPopup : UserControl {
    public SearchEditLookUpPopup() { Controls.Add(FindTextBox); }
    public TextEdit FindTextBox { get; } = new TextEdit { Dock = DockStyle.Top };
}
