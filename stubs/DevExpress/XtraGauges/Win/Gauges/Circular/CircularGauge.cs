// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Circular.CircularGauge): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Win.Base;

namespace DevExpress.XtraGauges.Win.Gauges.Circular;

/// <summary>
/// Its four lists are plain, undrawn lists; only Scales reach GaugeControl, through GetScales, and
/// they are shown as text.
/// </summary>
public class CircularGauge : Component, IGauge, IScaleGauge, ISupportInitialize {
    public string Name { get; set; }
    public Rectangle Bounds { get; set; }
    public List<ArcScaleComponent> Scales { get; } = new List<ArcScaleComponent>();
    public List<ArcScaleNeedleComponent> Needles { get; } = new List<ArcScaleNeedleComponent>();
    public List<ArcScaleSpindleCapComponent> SpindleCaps { get; } = new List<ArcScaleSpindleCapComponent>();
    public List<ArcScaleBackgroundLayerComponent> BackgroundLayers { get; } = new List<ArcScaleBackgroundLayerComponent>();
    public IEnumerable<ScaleComponentBase> GetScales() => Scales;
    public void BeginInit() { }
    public void EndInit() { }
}
