// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsMenu): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsMenu {
    public bool EnableFooterMenu { get; set; } = true;
    public bool ShowFooterItem { get; set; }
    public bool EnableColumnMenu { get; set; } = true;
    public bool EnableContextMenu { get; set; } = true;
    public bool EnableGroupPanelMenu { get; set; } = true;
    public DevExpress.Utils.DefaultBoolean ShowAddNewSummaryItem { get; set; }
    public bool ShowAutoFilterRowItem { get; set; } = true;
    public bool ShowConditionalFormattingItem { get; set; }
    public bool ShowDateTimeGroupIntervalItems { get; set; } = true;
    public bool ShowExpandCollapseItems { get; set; } = true;
    public bool ShowGroupSortSummaryItems { get; set; } = true;
    public bool ShowGroupSummaryEditorItem { get; set; }
    public DevExpress.Utils.DefaultBoolean ShowSummaryItemMode { get; set; }
}
