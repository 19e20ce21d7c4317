// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ParseFindPanelTextEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class ParseFindPanelTextEventArgs : EventArgs {
    public ParseFindPanelTextEventArgs(string findPanelText) { FindPanelText = findPanelText; }
    public string FindPanelText { get; }
    public bool Handled { get; set; }
}
