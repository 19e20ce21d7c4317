// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsView): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsView : ColumnViewOptionsView {
    public bool ColumnAutoWidth { get; set; } = true;
    public NewItemRowPosition NewItemRowPosition { get; set; }
    public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    public bool RowAutoHeight { get; set; }
    public bool ShowGroupPanel { get; set; } = true;
    public bool ShowFooter { get; set; }
    public GroupFooterShowMode GroupFooterShowMode { get; set; }
    public bool ShowChildrenInGroupPanel { get; set; }
    public bool ShowIndicator { get; set; } = true;
    public bool ShowColumnHeaders { get; set; } = true;
    public DefaultBoolean ShowHorizontalLines { get; set; }
    public DefaultBoolean ShowVerticalLines { get; set; }
    public bool AllowCellMerge { get; set; }
    public bool ShowAutoFilterRow { get; set; }
    public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
}
