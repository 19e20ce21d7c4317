// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.LinearScaleRange): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Model;

public class LinearScaleRange : ScaleRange {
}
