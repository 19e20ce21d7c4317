// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Base, a gauge that holds scales): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Win.Base;

/// <summary>A gauge whose scales the gauge control shows.</summary>
public interface IScaleGauge {
    IEnumerable<ScaleComponentBase> GetScales();
}
