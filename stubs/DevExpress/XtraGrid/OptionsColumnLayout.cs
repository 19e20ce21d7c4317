// Stand-in for DevExpress (DevExpress.XtraGrid.OptionsColumnLayout): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid;

public class OptionsColumnLayout {
    public bool StoreAppearance { get; set; }
    public bool AddNewColumns { get; set; } = true;
    public bool RemoveOldColumns { get; set; } = true;
}
