// Stand-in for DevExpress (DevExpress.XtraGauges.Win.GaugeControl): plain Windows Forms, no look and feel of its own.
using System.IO;
using System.Xml.Linq;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Win.Base;

namespace DevExpress.XtraGauges.Win;

/// <summary>Shows, as text, the value of each scale of its gauges; draws no dial.</summary>
public class GaugeControl : Control {
    readonly System.Windows.Forms.Timer refresh = new System.Windows.Forms.Timer { Interval = 500 };
    public GaugeControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); refresh.Tick += (s, e) => Invalidate(); }
    public GaugeCollection Gauges { get; } = new GaugeCollection();
    protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); refresh.Start(); }
    protected override void OnHandleDestroyed(EventArgs e) { refresh.Stop(); base.OnHandleDestroyed(e); }
    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        var scales = Gauges.OfType<IScaleGauge>().SelectMany(g => g.GetScales()).ToList();
        var y = 4f;
        foreach (var scale in scales) {
            e.Graphics.DrawString(string.Join(" ", scale.Labels.Select(l => l.Text).Where(t => !string.IsNullOrEmpty(t)).Concat(new[] { scale.ValueText })), Font, SystemBrushes.ControlText, 4, y);
            y += Font.Height + 2;
        }
    }
    /// <summary>Writes the names and bounds of the gauges and their scales' values.</summary>
    public void SaveLayoutToStream(Stream stream) {
        var doc = new XElement("GaugeControl", new XAttribute("Name", Name ?? ""),
            Gauges.Select(g => new XElement("Gauge", new XAttribute("Name", g.Name ?? ""), new XAttribute("Bounds", new RectangleConverter().ConvertToInvariantString(g.Bounds)))));
        using var writer = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true);
        writer.Write(doc.ToString());
    }
    /// <summary>Takes back the bounds of gauges of the same name; other content is left alone.</summary>
    public void RestoreLayoutFromStream(Stream stream) {
        XElement doc;
        try { doc = XElement.Load(stream); } catch (System.Xml.XmlException) { return; }
        foreach (var element in doc.Elements("Gauge")) {
            var gauge = Gauges.FirstOrDefault(g => g.Name == (string)element.Attribute("Name"));
            if (gauge != null && element.Attribute("Bounds") != null) gauge.Bounds = (Rectangle)new RectangleConverter().ConvertFromInvariantString((string)element.Attribute("Bounds"));
        }
        Invalidate();
    }
}
