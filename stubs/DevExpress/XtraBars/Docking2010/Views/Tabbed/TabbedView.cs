// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed;

/// <summary>The MDI child forms as documents; the stand-in shows them as plain MDI windows, without tabs.</summary>
public class TabbedView : BaseView, ISupportXtraSerializer {
    public TabbedView() { Controller = new TabbedViewController(this); }
    public TabbedView(IContainer container) : this() { container.Add(this); }
    protected override BaseDocument CreateDocument(Form form) => new Document { Form = form };
    public TabbedViewController Controller { get; }
    public TabbedViewDocumentProperties DocumentProperties { get; } = new TabbedViewDocumentProperties();
    public TabbedViewPageAppearance AppearancePage { get; } = new TabbedViewPageAppearance();
    public DefaultBoolean FloatDocumentsAlwaysOnTop { get; set; }
    public void SaveLayoutToStream(Stream stream, bool forceSaving) => LayoutSerializer.Save(new KeyValuePair<string, object>[0], "", stream);
    public void RestoreLayoutFromStream(Stream stream, bool forceRestoring) => LayoutSerializer.Restore(new KeyValuePair<string, object>[0], stream, v => true);
    public void SaveLayoutToStream(Stream stream) => SaveLayoutToStream(stream, false);
    public void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, false);
}
