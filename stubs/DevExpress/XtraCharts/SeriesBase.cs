// Stand-in for DevExpress (DevExpress.XtraCharts.SeriesBase): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>The settings that a series and the chart's series template share.</summary>
public class SeriesBase : ChartElement {
    SeriesViewBase view;
    public SeriesBase() { }
    public SeriesBase(ViewType viewType) { view = SeriesViewBase.Create(viewType); }
    public SeriesViewBase View { get => view ??= new StackedBarSeriesView(); set => view = value; }
    public SeriesLabelBase Label { get; set; } = new SeriesLabelBase();
    public string ArgumentDataMember { get; set; } = "";
    public string SeriesDataMember { get; set; } = "";
    public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
    /// <summary>The value data members, separated by semicolons.</summary>
    public string ValueDataMembersSerializable { get => string.Join(";", ValueDataMembers); set { ValueDataMembers.Clear(); ValueDataMembers.AddRange((value ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)); } }
    public QualitativeSummaryOptions QualitativeSummaryOptions { get; } = new QualitativeSummaryOptions();
    public bool ShowInLegend { get; set; } = true;
    public bool Visible { get; set; } = true;
    public string CrosshairLabelPattern { get; set; }
    public string ToolTipSeriesPattern { get; set; }
    public string LegendTextPattern { get; set; }
    public SortingMode SeriesPointsSorting { get; set; }
    public string FilterString { get; set; }
}
