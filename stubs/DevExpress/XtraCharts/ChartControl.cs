// Stand-in for DevExpress (DevExpress.XtraCharts.ChartControl): plain Windows Forms, no look and feel of its own.
using System.Collections;
using System.Data;
using System.IO;
using System.Xml.Linq;

namespace DevExpress.XtraCharts;

/// <summary>
/// Builds the points of its series from the data source (argument and first value member of each
/// row, rows chosen by the series' filter, values of one argument added up) and lists them as text
/// with the colour that CustomDrawSeriesPoint gives; it draws no diagram.
/// </summary>
public class ChartControl : Control, ISupportInitialize {
    object dataSource;
    readonly List<(Rectangle bounds, Series series, SeriesPoint point)> drawn = new List<(Rectangle, Series, SeriesPoint)>();
    public ChartControl() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); }
    public object DataSource { get => dataSource; set { dataSource = value; RefreshData(); } }
    public string SeriesDataMember { get => SeriesTemplate.SeriesDataMember; set => SeriesTemplate.SeriesDataMember = value; }
    public SeriesCollection Series { get; } = new SeriesCollection();
    /// <summary>The settings of the series made for each value of SeriesDataMember.</summary>
    public SeriesBase SeriesTemplate { get; } = new SeriesBase();
    public Series[] SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); Series.AddRange(value); } }
    public Diagram Diagram { get; set; }
    public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
    public PaletteRepository PaletteRepository { get; } = new PaletteRepository();
    public string PaletteName { get; set; }
    public string AppearanceNameSerializable { get; set; }
    public bool RuntimeHitTesting { get; set; }
    public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
    public event EventHandler BoundDataChanged;
    public void BeginInit() { }
    public void EndInit() { }

    /// <summary>Reads the data source again into the points of the series.</summary>
    public void RefreshData() {
        var rows = GetRows().ToList();
        foreach (var series in Series) Fill(series, rows);
        BoundDataChanged?.Invoke(this, EventArgs.Empty);
        Invalidate();
    }

    /// <summary>The series shown: the chart's own, or, with a series data member, one for each of its values.</summary>
    IEnumerable<Series> ShownSeries() {
        if (Series.Count > 0 || string.IsNullOrEmpty(SeriesTemplate.SeriesDataMember)) return Series;
        var rows = GetRows().ToList();
        return rows.Select(r => Convert.ToString(r(SeriesTemplate.SeriesDataMember))).Distinct().Select(name => {
            var series = new Series { Name = name, ArgumentDataMember = SeriesTemplate.ArgumentDataMember, View = SeriesTemplate.View, Label = SeriesTemplate.Label };
            series.ValueDataMembers.AddRange(SeriesTemplate.ValueDataMembers.ToArray());
            FillPoints(series, rows.Where(r => Convert.ToString(r(SeriesTemplate.SeriesDataMember)) == name));
            return series;
        }).ToList();
    }

    static void FillPoints(Series series, IEnumerable<Func<string, object>> rows) {
        series.Points.Clear();
        if (string.IsNullOrEmpty(series.ArgumentDataMember) || series.ValueDataMembers.Count == 0) return;
        series.Points.AddRange(rows.GroupBy(r => Convert.ToString(r(series.ArgumentDataMember)))
            .Select(g => new SeriesPoint(g.Key, g.Sum(r => r(series.ValueDataMembers[0]) is IConvertible c && !(c is DBNull) ? Convert.ToDouble(c) : 0.0))));
    }

    /// <summary>The rows of the data source, each as a reader of its fields.</summary>
    IEnumerable<Func<string, object>> GetRows() => GetRows(null);

    IEnumerable<Func<string, object>> GetRows(string filter) {
        var view = dataSource as DataView ?? (dataSource as DataTable)?.DefaultView;
        if (view != null) {
            var filtered = new DataView(view.Table, filter, "", DataViewRowState.CurrentRows);
            foreach (DataRowView row in filtered) { var r = row; yield return name => r.Row.Table.Columns.Contains(name) ? r[name] : null; }
        } else if (dataSource is IEnumerable list) {
            foreach (var item in list) { var i = item; yield return name => TypeDescriptor.GetProperties(i)[name]?.GetValue(i); }
        }
    }

    void Fill(Series series, List<Func<string, object>> rows) => FillPoints(series, string.IsNullOrEmpty(series.FilterString) ? rows : GetRows(series.FilterString));

    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        drawn.Clear();
        var y = 4;
        foreach (var title in Titles.Where(t => t.Visibility != DevExpress.Utils.DefaultBoolean.False && !string.IsNullOrEmpty(t.Text))) {
            e.Graphics.DrawString(title.Text, Font, SystemBrushes.ControlText, 4, y);
            y += Font.Height + 4;
        }
        foreach (var series in ShownSeries().Where(s => s.Visible)) {
            e.Graphics.DrawString(series.Name ?? "", Font, SystemBrushes.ControlText, 4, y);
            y += Font.Height + 2;
            foreach (var point in series.Points) {
                var args = new CustomDrawSeriesPointEventArgs(series, point);
                args.SeriesDrawOptions.Color = PaletteName != null && PaletteRepository.TryGetValue(PaletteName, out var palette) && palette.Count > 0 ? palette[0].Color : ForeColor;
                CustomDrawSeriesPoint?.Invoke(this, args);
                var bounds = new Rectangle(12, y, Width - 16, Font.Height);
                using (var brush = new SolidBrush(args.SeriesDrawOptions.Color)) e.Graphics.FillRectangle(brush, 12, y + 2, Font.Height - 4, Font.Height - 4);
                e.Graphics.DrawString($"{point.Argument}: {string.Join(", ", point.Values)}", Font, SystemBrushes.ControlText, 12 + Font.Height, y);
                drawn.Add((bounds, series, point));
                y += Font.Height + 2;
            }
        }
    }

    /// <summary>The series and point listed at the given place, if any.</summary>
    public ChartHitInfo CalcHitInfo(int x, int y) {
        foreach (var (bounds, series, point) in drawn) if (bounds.Contains(x, y)) return new ChartHitInfo(series, point);
        return new ChartHitInfo(null, null);
    }

    /// <summary>Writes the names, data members and filters of the series.</summary>
    public void SaveToStream(Stream stream) {
        var doc = new XElement("ChartControl", Series.Select(s => new XElement("Series", new XAttribute("Name", s.Name ?? ""), new XAttribute("ArgumentDataMember", s.ArgumentDataMember ?? ""),
            new XAttribute("ValueDataMembers", s.ValueDataMembersSerializable), new XAttribute("FilterString", s.FilterString ?? ""), new XAttribute("Visible", s.Visible))));
        using var writer = new StreamWriter(stream, System.Text.Encoding.UTF8, 1024, true);
        writer.Write(doc.ToString());
    }

    /// <summary>Takes back the visibility of series of the same name; other content is left alone.</summary>
    public void LoadFromStream(Stream stream) {
        XElement doc;
        try { doc = XElement.Load(stream); } catch (System.Xml.XmlException) { return; }
        foreach (var element in doc.Elements("Series")) {
            var series = Series.FirstOrDefault(s => s.Name == (string)element.Attribute("Name"));
            if (series != null && bool.TryParse((string)element.Attribute("Visible"), out var visible)) series.Visible = visible;
        }
        RefreshData();
    }
}
