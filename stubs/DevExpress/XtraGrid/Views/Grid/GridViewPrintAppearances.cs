// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridViewPrintAppearances): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>The looks used when the view is printed; the stand-in keeps them without using them.</summary>
public class GridViewPrintAppearances {
    public AppearanceObject Row { get; } = new AppearanceObject();
    public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    public AppearanceObject FooterPanel { get; } = new AppearanceObject();
}
