// Stand-in for DevExpress (DevExpress.XtraBars.BarAndDockingController): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>
/// Holds bar and docking settings only; BeginInit and EndInit do nothing.
/// </summary>
public class BarAndDockingController : Component, ISupportInitialize {
    public BarAndDockingController() { }
    public BarAndDockingController(IContainer container) { container.Add(this); }
    public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
    public DevExpress.XtraBars.Docking.DockingProperties PropertiesDocking { get; } = new DevExpress.XtraBars.Docking.DockingProperties();
    public BarManagerPaintStyleCollection PaintStyles { get; } = new BarManagerPaintStyleCollection();
    public string PaintStyleName { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
