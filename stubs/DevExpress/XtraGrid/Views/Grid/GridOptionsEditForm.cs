// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsEditForm): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>The settings of the pop-up edit form; the stand-in edits rows in the grid itself.</summary>
public class GridOptionsEditForm {
    public int PopupEditFormWidth { get; set; }
}
