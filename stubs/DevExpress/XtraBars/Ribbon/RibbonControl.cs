// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public class RibbonControl : Control {
    /// <summary>The stand-in shows no ribbon commands, so there is nothing to merge.</summary>
    public void MergeRibbon(RibbonControl ribbon) { }
    public void UnMergeRibbon() { }
}
