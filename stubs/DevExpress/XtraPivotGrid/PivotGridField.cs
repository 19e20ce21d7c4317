// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridField): plain Windows Forms, no look and feel of its own.
using DevExpress.PivotGrid.DataBinding;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraPivotGrid;

public class PivotGridField : DevExpress.PivotGrid.Internal.IPivotGridField {
    public string Name { get; set; }
    public string FieldName { get; set; }
    public string Caption { get; set; }
    public RepositoryItem FieldEdit { get; set; }
    public DataBindingBase DataBinding { get; set; }
    public PivotArea Area { get; set; }
    /// <summary>
    /// A plain value in this stub; in DevExpress, setting it moves the field and renumbers the
    /// other fields of its area.
    /// </summary>
    public int AreaIndex { get; set; } = -1;
    public PivotSortOrder SortOrder { get; set; }
    public DevExpress.Data.PivotGrid.PivotSummaryType SummaryType { get; set; } = DevExpress.Data.PivotGrid.PivotSummaryType.Sum;
    public int Width { get; set; } = 100;
    public FormatInfo ValueFormat { get; } = new FormatInfo();
    public FormatInfo TotalValueFormat { get; } = new FormatInfo();
    public FormatInfo TotalCellFormat { get; } = new FormatInfo();
    public PivotGroupInterval GroupInterval { get; set; }
    public string UnboundFieldName { get; set; }
    /// <summary>Moves the field into the area at the index.</summary>
    public void SetAreaPosition(PivotArea area, int areaIndex) { Area = area; AreaIndex = areaIndex; }
    public DevExpress.Data.PivotGrid.PivotSummaryDisplayType SummaryDisplayType { get; set; }
    public PivotGridAllowedAreas AllowedAreas { get; set; } = PivotGridAllowedAreas.All;
    public bool Visible { get; set; } = true;
    public PivotSortMode SortMode { get; set; }
    public FormatInfo CellFormat { get; } = new FormatInfo();
    public int MinWidth { get; set; }
    public PivotGridFieldOptionsEx Options { get; } = new PivotGridFieldOptionsEx();
    public string GrandTotalText { get; set; }
    public bool TopValueShowOthers { get; set; }
    public PivotGridFieldAppearances Appearance { get; } = new PivotGridFieldAppearances();
    public bool IsColumn => Area == PivotArea.ColumnArea;
}
