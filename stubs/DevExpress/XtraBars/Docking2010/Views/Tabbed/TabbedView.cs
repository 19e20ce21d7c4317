// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed;

public class TabbedView : Component {
    public BaseDocument ActiveDocument { get; set; }
    public BaseDocument ActiveFloatDocument { get; set; }
    public void SaveLayoutToStream(Stream stream, bool forceSaving) => LayoutSerializer.Save(new KeyValuePair<string, object>[0], "", stream);
    public void RestoreLayoutFromStream(Stream stream, bool forceRestoring) => LayoutSerializer.Restore(new KeyValuePair<string, object>[0], stream, v => true);
}
