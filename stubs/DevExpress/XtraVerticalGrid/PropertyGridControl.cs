// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PropertyGridControl): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils.Serializing;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid;

/// <summary>
/// A Windows Forms property grid that never raises its five events, unlike DevExpress, which raises
/// them for menus, property lists, cell editors, cell styles and editor opening; DefaultEditors,
/// Rows and the option objects only hold values that this class never reads.
/// </summary>
public class PropertyGridControl : PropertyGrid, ISupportXtraSerializer, ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
    public PGridOptionsBehavior OptionsBehavior { get; } = new PGridOptionsBehavior();
    public PGridOptionsMenu OptionsMenu { get; } = new PGridOptionsMenu();
    public DevExpress.XtraGrid.Views.Base.OptionsLayoutBase OptionsLayout { get; } = new DevExpress.XtraGrid.Views.Base.OptionsLayoutBase();
    public DefaultEditorsCollection DefaultEditors { get; } = new DefaultEditorsCollection();
    public void BeginUpdate() => SuspendLayout();
    /// <summary>Reads the properties of the selected object again, so that added or changed properties are shown.</summary>
    public void RetrieveFields() => Refresh();
    public VGridRows Rows { get; } = new VGridRows();
    public void EndUpdate() { ResumeLayout(); Refresh(); }
    /// <summary>A row for each property of the selected object.</summary>
    public List<BaseRow> VisibleRows => SelectedObject == null ? new List<BaseRow>() : TypeDescriptor.GetProperties(SelectedObject).Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).Select(p => (BaseRow)new PGridEditorRow(p.Name)).ToList();
    public object GetCellValue(BaseRow row, int recordIndex) => SelectedObject == null ? null : TypeDescriptor.GetProperties(SelectedObject).Find(row.Properties.FieldName, false)?.GetValue(SelectedObject);
    public PropertyGridHitInfo CalcHitInfo(Point point) => new PropertyGridHitInfo(SelectedGridItem?.PropertyDescriptor == null ? null : new PGridEditorRow(SelectedGridItem.PropertyDescriptor.Name));
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(new KeyValuePair<string, object>[0], "", stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(new KeyValuePair<string, object>[0], stream, v => true);
    public event PopupMenuShowingEventHandler PopupMenuShowing;
    public event CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors;
    public event GetCustomRowCellEditEventHandler CustomRecordCellEdit;
    public event GetCustomRowCellStyleEventHandler RecordCellStyle;
    public event CancelEventHandler ShowingEditor;
    public PGridOptionsFind OptionsFind { get; } = new PGridOptionsFind();
    public PGridOptionsView OptionsView { get; } = new PGridOptionsView();
    /// <summary>The Windows Forms property grid shows its tool bar as the find panel.</summary>
    public bool FindPanelVisible { get => ToolbarVisible; set => ToolbarVisible = value; }
    public ShowButtonModeEnum ShowButtonMode { get; set; }
    public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
}
