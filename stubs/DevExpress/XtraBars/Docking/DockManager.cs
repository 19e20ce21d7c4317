// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockManager): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraBars.Docking;

public class DockManager : Component, ISupportInitialize, ISupportXtraSerializer {
    public DockManager() { }
    public DockManager(IContainer container) { container.Add(this); }
    public ContainerControl Form { get; set; }
    public List<DockPanel> Panels { get; } = new List<DockPanel>();
    public int AutoHideSpeed { get; set; }
    public string LayoutVersion { get; set; } = "";
    public DockManagerSerializationOptions SerializationOptions { get; } = new DockManagerSerializationOptions();
    public ToolTipController ToolTipController { get; set; }
    public void ForceInitialize() { }
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutSerializer.Named(Panels, p => p.Name), LayoutVersion, stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(LayoutSerializer.Named(Panels, p => p.Name), stream, v => LayoutSerializer.Allow(this, BeforeLoadLayout, v));
    public void BeginInit() { }
    public void EndInit() { }
    public event LayoutAllowEventHandler BeforeLoadLayout;
    public BarAndDockingController Controller { get; set; }
    public DockingOptions DockingOptions { get; } = new DockingOptions();
    public List<DockPanel> RootPanels { get; } = new List<DockPanel>();
    public List<AutoHideContainer> AutoHideContainers { get; } = new List<AutoHideContainer>();
    public List<string> TopZIndexControls { get; } = new List<string>();
    public DockPanel ActivePanel { get => activePanel; set { var old = activePanel; activePanel = value; value?.BringToFront(); value?.Focus(); if (old != value) ActivePanelChanged?.Invoke(this, new ActivePanelChangedEventArgs(value, old)); } }
    public event ActivePanelChangedEventHandler ActivePanelChanged;
    /// <summary>Raised by a tabbed container when its active tab changes; the stand-in docks no tabbed containers, so it never raises it.</summary>
    public event DockPanelEventHandler ActiveChildChanged;
    public void BeginUpdate() { }
    public void EndUpdate() { }
    DockPanel activePanel;
    /// <summary>Docks the panel to the manager's form in the given style.</summary>
    public DockPanel AddPanel(DockingStyle dock, DockPanel panel) { panel.DockManager = this; panel.Dock = dock; if (!Panels.Contains(panel)) Panels.Add(panel); if (panel.Parent == null) Form?.Controls.Add(panel); return panel; }
    public void RemovePanel(DockPanel panel) { Panels.Remove(panel); RootPanels.Remove(panel); panel.Parent?.Controls.Remove(panel); }
    public event PopupMenuShowingEventHandler PopupMenuShowing;
    /// <summary>Lets the handlers fill the panel's context menu, then shows it.</summary>
    internal void RaisePopupMenuShowing(DockPanel panel, Point point) { var e = new PopupMenuShowingEventArgs(panel, point); PopupMenuShowing?.Invoke(this, e); if (!e.Cancel && e.Menu.Items.Count > 0) e.Menu.ShowPopup(panel, point); }
}
