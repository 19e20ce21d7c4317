// Stand-in for DevExpress (DevExpress.XtraGauges.Win.GaugeCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Base;

namespace DevExpress.XtraGauges.Win;

public class GaugeCollection : List<IGauge> {
}
