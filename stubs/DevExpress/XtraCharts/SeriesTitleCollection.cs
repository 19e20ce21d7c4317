// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesTitleCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class SeriesTitleCollection : List<SeriesTitle> {
}
