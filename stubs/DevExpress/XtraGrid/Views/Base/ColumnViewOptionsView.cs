// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ColumnViewOptionsView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

/// <summary>The display settings that every column view has.</summary>
public class ColumnViewOptionsView {
    public bool ShowViewCaption { get; set; }
}
