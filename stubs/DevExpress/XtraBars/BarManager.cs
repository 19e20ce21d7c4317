// Stand-in for DevExpress (DevExpress.XtraBars.BarManager): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraBars.Customization;
using DevExpress.XtraBars.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars;

public class BarManager : Component, ISupportInitialize, ISupportXtraSerializer, IDXMenuManager {
    public BarManager() { Helpers = CreateHelpers(); }
    public BarManager(IContainer container) : this() { container.Add(this); }
    public Control Form { get; set; }
    public BarCollection Bars { get; } = new BarCollection();
    public BarItems Items { get; } = new BarItems();
    /// <summary>Raised after the ItemClick of any of the manager's items.</summary>
    public event ItemClickEventHandler ItemClick;
    internal void RaiseItemClick(BarItem item, BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(item, link));
    public object Images { get; set; }
    public object LargeImages { get; set; }
    public BarAndDockingController Controller { get; set; }
    public ToolTipController ToolTipController { get; set; } = new ToolTipController();
    public bool AllowCustomization { get; set; } = true;
    public bool AllowMoveBarOnToolbar { get; set; } = true;
    public string LayoutVersion { get => OptionsLayout.LayoutVersion; set => OptionsLayout.LayoutVersion = value; }
    public BarManagerOptionsLayout OptionsLayout { get; } = new BarManagerOptionsLayout();
    public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
    public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();
    public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    public Bar MainMenu { get; set; }
    public Bar StatusBar { get; set; }
    public int MaxItemId { get; set; }
    public bool ShowFullMenus { get; set; }
    public bool ShowFullMenusAfterDelay { get; set; } = true;
    public bool AllowQuickCustomization { get; set; } = true;
    public bool AllowShowToolbarsPopup { get; set; } = true;
    /// <summary>The link under the mouse pointer.</summary>
    public BarItemLink HighlightedLink { get; private set; }
    public bool IsDesignMode => DesignMode;
    public BarItemLink ActiveEditItemLink { get; internal set; }
    /// <summary>The editor of a bar edit item while it has the focus.</summary>
    public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; internal set; }
    internal BarManagerHelpers Helpers { get; }
    protected virtual BarManagerHelpers CreateHelpers() => new BarManagerHelpers(this);
    protected BarSelectionInfo SelectionInfo { get; } = new BarSelectionInfo();
    public void BeginUpdate() { }
    /// <summary>
    /// BeginUpdate holds nothing back in this stub, unlike DevExpress, which defers the bars'
    /// updates until EndUpdate; here EndUpdate only rebuilds each bar's tool strip.
    /// </summary>
    public void EndUpdate() { foreach (var bar in Bars) bar.Show(); }
    public void BeginInit() { }
    /// <summary>Turns the designer's link information into links and shows the bars as Windows Forms tool strips on the form or their dock control.</summary>
    public void EndInit() {
        foreach (var sub in Items.OfType<BarSubItem>()) sub.CreateLinksFromPersistInfo();
        foreach (var bar in Bars) {
            bar.Manager = this;
            if (bar.ItemLinks.Count == 0) foreach (var info in bar.LinksPersistInfo) bar.ItemLinks.Add(info.CreateLink());
            bar.Show();
        }
    }
    public void ForceInitialize() => EndInit();
    internal void SetHighlightedLink(BarItemLink link) {
        if (link == HighlightedLink) return;
        var prev = HighlightedLink;
        HighlightedLink = link;
        HighlightedLinkChanged?.Invoke(this, new HighlightedLinkChangedEventArgs(link, prev));
    }
    /// <summary>A right click on a bar opens the bar manager's context menu, which lists the bars.</summary>
    internal void OnStripMouseUp(object sender, MouseEventArgs e) {
        // This stub's menu holds only a check item for each bar other than the main menu;
        // DevExpress also offers a command that opens customization.
        if (e.Button != MouseButtons.Right || !AllowShowToolbarsPopup) return;
        var links = new BarItemLinkCollection();
        foreach (var bar in Bars.Where(b => b != MainMenu)) { var item = new BarCheckItem(this, bar.Visible) { Caption = bar.Text ?? bar.BarName }; var b2 = bar; item.CheckedChanged += (s, a) => { b2.Visible = item.Checked; b2.Show(); }; links.Add(item); }
        ShowToolbarsContextMenu?.Invoke(this, new ShowToolbarsContextMenuEventArgs(links));
        var menu = new ContextMenuStrip();
        foreach (var link in links.Where(l => l.Visible)) menu.Items.Add(link.Item.CreateToolStripItem());
        if (menu.Items.Count > 0) menu.Show(Cursor.Position);
    }
    /// <summary>Adds a bar that the user creates.</summary>
    public Bar AddToolbar(string name) { var bar = new Bar(this, name); CreateToolbar?.Invoke(this, new CreateToolbarEventArgs(bar)); bar.Show(); return bar; }
    /// <summary>Opens the customization window, if one is given through CreateCustomizationForm.</summary>
    public void Customize() {
        var e = new CreateCustomizationFormEventArgs();
        CreateCustomizationForm?.Invoke(this, e);
        // Without a handler that supplies a form, nothing opens in this stub, unlike DevExpress,
        // which opens its own customization window.
        e.CustomizationForm?.Show(Form as IWin32Window);
    }
    public event HighlightedLinkChangedEventHandler HighlightedLinkChanged;
    public event ShowToolbarsContextMenuEventHandler ShowToolbarsContextMenu;
    public event CreateToolbarEventHandler CreateToolbar;
    public event CreateCustomizationFormEventHandler CreateCustomizationForm;
    public event LayoutUpgradeEventHandler LayoutUpgrade;
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutSerializer.Named(Items, i => i.Name), LayoutVersion, stream);
    public void RestoreLayoutFromStream(Stream stream) {
        var version = LayoutSerializer.Restore(LayoutSerializer.Named(Items, i => i.Name), stream, v => LayoutSerializer.Allow(this, BeforeLoadLayout, v));
        if (version != null && version != LayoutVersion) LayoutUpgrade?.Invoke(this, new LayoutUpgradeEventArgs(version));
    }
    public event LayoutAllowEventHandler BeforeLoadLayout;
}
