// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsClipboard): plain Windows Forms, no look and feel of its own.
using DevExpress.Export;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsClipboard {
    public PasteMode PasteMode { get; set; }
}
