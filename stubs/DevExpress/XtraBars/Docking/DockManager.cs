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
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutSerializer.Named(Panels, p => p.Name), LayoutVersion, stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(LayoutSerializer.Named(Panels, p => p.Name), stream, v => LayoutSerializer.Allow(this, BeforeLoadLayout, v));
    public void BeginInit() { }
    public void EndInit() { }
    public event LayoutAllowEventHandler BeforeLoadLayout;
}
