// Stand-in for DevExpress (DevExpress.XtraCharts.ConstantLineCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class ConstantLineCollection : List<ConstantLine> {
}
