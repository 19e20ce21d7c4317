// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonControl): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon;

/// <summary>Shows the links of its pages' visible groups in one tool strip.</summary>
public class RibbonControl : Control, ISupportInitialize {
    ToolStrip strip;
    public RibbonControl() { Manager = new RibbonBarManager(this); Dock = DockStyle.Top; Height = 28; }
    public RibbonBarManager Manager { get; }
    public BarItems Items => Manager.Items;
    public List<RibbonPage> Pages { get; } = new List<RibbonPage>();
    public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
    public object Images { get => Manager.Images; set => Manager.Images = value; }
    public object LargeImages { get => Manager.LargeImages; set => Manager.LargeImages = value; }
    public int MaxItemId { get; set; }
    public bool AllowMinimizeRibbon { get; set; } = true;
    public bool AllowCustomization { get => Manager.AllowCustomization; set => Manager.AllowCustomization = value; }
    public bool ShowToolbarCustomizeItem { get; set; } = true;
    public DefaultBoolean ShowApplicationButton { get; set; }
    public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
    public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
    public RibbonControlStyle RibbonStyle { get; set; }
    public PopupShowMode PopupShowMode { get; set; }
    public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
    public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
    public RibbonOptionsExpandCollapseMenu OptionsExpandCollapseMenu { get; } = new RibbonOptionsExpandCollapseMenu();
    public void BeginInit() { }
    public void EndInit() => Refresh();
    /// <summary>Builds the tool strip anew from the pages.</summary>
    public override void Refresh() {
        if (strip == null) { strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden }; Controls.Add(strip); }
        strip.Items.Clear();
        // Unlike DevExpress, which shows one selected page at a time, this stub puts the groups of
        // every visible page in one row.
        foreach (var group in Pages.Where(p => p.Visible).SelectMany(p => p.Groups).Where(g => g.Visible)) {
            if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
            foreach (var link in group.ItemLinks.Where(l => l.Visible)) strip.Items.Add(link.Item.CreateToolStripItem());
        }
        base.Refresh();
    }
    /// <summary>The stand-in shows no ribbon commands, so there is nothing to merge.</summary>
    public void MergeRibbon(RibbonControl ribbon) { }
    /// <summary>
    /// Empty too; DevExpress puts back the ribbon's own pages after a merge.
    /// </summary>
    public void UnMergeRibbon() { }
}
