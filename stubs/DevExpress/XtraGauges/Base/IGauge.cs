// Stand-in for DevExpress (DevExpress.XtraGauges.Base.IGauge): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Base;

/// <summary>A gauge of a gauge control.</summary>
public interface IGauge {
    string Name { get; set; }
    Rectangle Bounds { get; set; }
}
