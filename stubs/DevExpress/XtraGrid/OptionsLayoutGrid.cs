// Stand-in for DevExpress (DevExpress.XtraGrid.OptionsLayoutGrid): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid;

public class OptionsLayoutGrid : OptionsLayoutBase {
    public bool StoreFormatRules { get; set; }
    public bool StoreVisualOptions { get; set; } = true;
    public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
}
