// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumn): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns;

public class GridColumn : Component {
    int visibleIndex = -1;
    public string Name { get; set; }
    public string FieldName { get; set; } = "";
    public string Caption { get; set; }
    public ShowButtonModeEnum ShowButtonMode { get; set; }
    public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();
    public int Width { get; set; } = 75;
    public int MaxWidth { get; set; }
    public int MinWidth { get; set; }
    public bool Visible { get => visibleIndex >= 0; set { if (value != Visible) visibleIndex = value ? (View?.VisibleColumns.Count ?? 0) : -1; } }
    public int VisibleIndex { get => visibleIndex; set => visibleIndex = value; }
    public object Tag { get; set; }
    public ColumnView View { get; internal set; }
    /// <summary>The position of the column in its view's columns, or -1.</summary>
    public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
    public RepositoryItem ColumnEdit { get; set; }
    /// <summary>The editor settings used for the column: its own, or text settings.</summary>
    public RepositoryItem RealColumnEdit => ColumnEdit ?? defaultEdit;
    readonly RepositoryItem defaultEdit = new RepositoryItemTextEdit();
    public string ColumnEditName => ColumnEdit?.Name ?? "";
    public Type UnboundDataType { get; set; } = typeof(void);
    /// <summary>The type of the field in the data source.</summary>
    public Type ColumnType => UnboundDataType != typeof(void) ? UnboundDataType : View?.GetFieldType(FieldName) ?? typeof(object);
    public bool ReadOnly => OptionsColumn.ReadOnly || !OptionsColumn.AllowEdit;
    public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
    public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
    public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
    public ColumnGroupInterval GroupInterval { get; set; }
    public ColumnSortOrder SortOrder { get; set; }
    public ColumnSortMode SortMode { get; set; }
    public int GroupIndex { get; set; } = -1;
    /// <summary>Groups the view by the column, after the columns it is grouped by already.</summary>
    public void Group() { if (GroupIndex < 0) GroupIndex = View == null ? 0 : View.Columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0); }
    public FormatInfo DisplayFormat { get; } = new FormatInfo();
    public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
    /// <summary>The first summary item of the column; a column without one gets an empty item.</summary>
    public GridColumnSummaryItem SummaryItem { get { if (Summary.Count == 0) Summary.Add(new GridColumnSummaryItem()); return Summary[0]; } }
    public ColumnFilterMode FilterMode { get; set; }
    public ColumnAnnotationAttributes ColumnAnnotationAttributes { get; set; }
    public string ToolTip { get; set; }
    public string GetCaption() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    public override string ToString() => GetCaption();
}
