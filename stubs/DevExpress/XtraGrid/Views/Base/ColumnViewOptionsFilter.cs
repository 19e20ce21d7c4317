// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ColumnViewOptionsFilter): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid.Views.Base;

/// <summary>
/// Stores filter settings only; unlike DevExpress options, changing one here notifies no view.
/// </summary>
public class ColumnViewOptionsFilter {
    public bool AllowFilterEditor { get; set; } = true;
    public bool AllowMRUFilterList { get; set; } = true;
    public bool AllowColumnMRUFilterList { get; set; } = true;
    public bool AllowFilterIncrementalSearch { get; set; } = true;
    public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
    public DefaultBoolean AllowAutoFilterConditionChange { get; set; }
    public bool ShowAllTableValuesInCheckedFilterPopup { get; set; } = true;
    public DefaultBoolean ShowCustomFunctions { get; set; }
    public int ColumnFilterPopupMaxRecordsCount { get; set; }
    public FilterEditorViewMode DefaultFilterEditorView { get; set; }
    public bool UseNewCustomFilterDialog { get; set; }
    public DevExpress.XtraGrid.Views.Grid.GridInHeaderSearchMode InHeaderSearchMode { get; set; }
}
