// Stand-in for DevExpress (DevExpress.XtraCharts.Palette): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

/// <summary>Named colours for the series points, used in turn.</summary>
public class Palette : List<PaletteEntry> {
    public Palette(string name) { Name = name; }
    public Palette(string name, PaletteEntry[] entries) : this(name) { AddRange(entries); }
    public string Name { get; }
}
