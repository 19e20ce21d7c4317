// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonBarManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

/// <summary>The bar manager that holds the items of a ribbon.</summary>
public class RibbonBarManager : BarManager {
    public RibbonBarManager(RibbonControl ribbon) { Ribbon = ribbon; }
    public RibbonControl Ribbon { get; }
}
