// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockManager): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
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
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(Panels.Where(p => !string.IsNullOrEmpty(p.Name)).Select(p => new KeyValuePair<string, object>(p.Name, (object)p)), "", stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(Panels.Where(p => !string.IsNullOrEmpty(p.Name)).Select(p => new KeyValuePair<string, object>(p.Name, (object)p)), stream, v => { var e = new LayoutAllowEventArgs(v); BeforeLoadLayout?.Invoke(this, e); return e.Allow; });
    public void BeginInit() { }
    public void EndInit() { }
    public event LayoutAllowEventHandler BeforeLoadLayout;
}
