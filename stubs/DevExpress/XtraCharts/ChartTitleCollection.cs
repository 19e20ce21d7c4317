// Stand-in for DevExpress (DevExpress.XtraCharts.ChartTitleCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class ChartTitleCollection : List<ChartTitle> {
}
