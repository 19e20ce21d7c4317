// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.ScaleRangeCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Model;

public class RangeCollection : List<IRange> {
}
