// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridControl): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraPivotGrid;

/// <summary>
/// Unlike the DevExpress pivot grid, this stub is a plain DataGridView.
/// </summary>
public class PivotGridControl : DataGridView, ISupportInitialize, ISupportXtraSerializer {
    public List<PivotGridField> Fields { get; } = new List<PivotGridField>();
    public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    public PivotGridAppearances Appearance { get; } = new PivotGridAppearances();
    public string ActiveFilterString { get; set; } = "";
    public PivotGridAppearancesPrint AppearancePrint { get; } = new PivotGridAppearancesPrint();
    public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();
    public PivotGridOptionsDataField OptionsDataField { get; } = new PivotGridOptionsDataField();
    public PivotGridOptionsLayout OptionsLayout { get; } = new PivotGridOptionsLayout();
    public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();
    public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();
    public PivotGridOptionsData OptionsData { get; } = new PivotGridOptionsData();
    public void BeginUpdate() => SuspendLayout();
    /// <summary>Writes the shown cells, with the visible column headers, as an HTML page.</summary>
    public void ExportToHtml(Stream stream, DevExpress.XtraPrinting.HtmlExportOptions options) {
        // The options argument is ignored here, unlike in DevExpress; only the visible columns, in
        // display order, are written.
        var columns = Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
        var rows = Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => columns.Select(c => Convert.ToString(r.Cells[c.Index].FormattedValue)));
        DevExpress.XtraPrinting.HtmlExport.WritePage(stream, DevExpress.XtraPrinting.HtmlExport.Table(columns.Select(c => c.HeaderText), rows));
    }
    public void EndUpdate() => ResumeLayout();
    public PivotGridHitInfo CalcHitInfo(Point point) { var hit = HitTest(point.X, point.Y); var field = hit.ColumnIndex >= 0 ? Fields.FirstOrDefault(f => f.FieldName == Columns[hit.ColumnIndex].DataPropertyName) : null; return new PivotGridHitInfo(field == null || hit.RowIndex < 0 ? null : new PivotFieldValueHitInfo(field, this[hit.ColumnIndex, hit.RowIndex].Value)); }
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutSerializer.Named(Fields, f => f.Name), "", stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(LayoutSerializer.Named(Fields, f => f.Name), stream, v => true);
    /// <summary>A right click opens the grid's context menu after PopupMenuShowing.</summary>
    protected override void OnMouseUp(MouseEventArgs e) {
        base.OnMouseUp(e);
        if (e.Button != MouseButtons.Right) return;
        var menu = new DevExpress.Utils.Menu.DXPopupMenu();
        var args = new PopupMenuShowingEventArgs(menu, CalcHitInfo(e.Location));
        PopupMenuShowing?.Invoke(this, args);
        if (!args.Cancel && menu.Items.Count > 0) menu.ShowPopup(this, e.Location);
    }
    public event PopupMenuShowingEventHandler PopupMenuShowing;
    /// <summary>
    /// This stub never raises CustomSummary, unlike DevExpress, which raises it for fields with a
    /// custom summary type.
    /// </summary>
    public event PivotGridCustomSummaryEventHandler CustomSummary;
    public void BeginInit() { }
    public void EndInit() { }
}
