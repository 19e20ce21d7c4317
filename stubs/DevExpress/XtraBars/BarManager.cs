// Stand-in for DevExpress (DevExpress.XtraBars.BarManager): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraBars.ViewInfo;

namespace DevExpress.XtraBars;

public class BarManager : Component, ISupportInitialize, ISupportXtraSerializer {
    public BarManager() { Helpers = CreateHelpers(); }
    public BarManager(IContainer container) : this() { container.Add(this); }
    public Control Form { get; set; }
    public BarCollection Bars { get; } = new BarCollection();
    public BarItems Items { get; } = new BarItems();
    public object Images { get; set; }
    public object LargeImages { get; set; }
    public BarAndDockingController Controller { get; set; }
    public ToolTipController ToolTipController { get; set; } = new ToolTipController();
    public bool AllowCustomization { get; set; } = true;
    public bool AllowMoveBarOnToolbar { get; set; } = true;
    public string LayoutVersion { get; set; } = "";
    public bool IsDesignMode => DesignMode;
    public BarItemLink ActiveEditItemLink { get; internal set; }
    /// <summary>The editor of a bar edit item while it has the focus.</summary>
    public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; internal set; }
    internal BarManagerHelpers Helpers { get; }
    protected virtual BarManagerHelpers CreateHelpers() => new BarManagerHelpers(this);
    protected BarSelectionInfo SelectionInfo { get; } = new BarSelectionInfo();
    public void BeginUpdate() { }
    public void EndUpdate() { foreach (var bar in Bars) bar.Show(); }
    public void BeginInit() { }
    /// <summary>Shows the bars as Windows Forms tool strips on the form or their dock control.</summary>
    public void EndInit() { foreach (var bar in Bars) { bar.Manager = this; bar.Show(); } }
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutSerializer.Named(Items, i => i.Name), LayoutVersion, stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(LayoutSerializer.Named(Items, i => i.Name), stream, v => LayoutSerializer.Allow(this, BeforeLoadLayout, v));
    public event LayoutAllowEventHandler BeforeLoadLayout;
}
