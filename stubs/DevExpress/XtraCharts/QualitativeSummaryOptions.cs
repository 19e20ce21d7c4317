// Stand-in for DevExpress (DevExpress.XtraCharts.QualitativeSummaryOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class QualitativeSummaryOptions : ChartElement {
    public string SummaryFunction { get; set; }
}
