// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.BaseView): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraGrid.Views.Base;

public class BaseView : Component, ISupportXtraSerializer, ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() => GridControl?.RefreshDataSource();
    public string Name { get; set; } = "";
    public object Tag { get; set; }
    public string LevelName { get; set; } = "";
    public int DetailHeight { get; set; } = 350;
    public string ViewCaption { get; set; } = "";
    public GridControl GridControl { get; set; }
    public BaseView ParentView { get; internal set; }
    public bool IsDetailView => ParentView != null;
    public object DataSource => GridControl?.DataSource;
    public virtual int RowCount => 0;
    public OptionsLayoutBase OptionsLayout => GetOptionsLayout();
    protected virtual OptionsLayoutBase GetOptionsLayout() => optionsLayout;
    readonly OptionsLayoutBase optionsLayout = new OptionsLayoutBase();
    public virtual void CloseEditor() { }
    public void BeginUpdate() => GridControl?.BeginUpdate();
    public void EndUpdate() => GridControl?.EndUpdate();
    /// <summary>
    /// BeginDataUpdate is empty here, unlike DevExpress, where it holds back data updates until
    /// EndDataUpdate. Here only the EndDataUpdate call does anything, by rebinding the grid's data
    /// source.
    /// </summary>
    public void BeginDataUpdate() { }
    public void EndDataUpdate() => GridControl?.RefreshDataSource();
    public virtual void RefreshData() => GridControl?.RefreshDataSource();
    /// <summary>Creates a column for each field of the data source; a view without columns has none to create.</summary>
    public virtual void PopulateColumns() { }
    /// <summary>The named parts whose settings a stored layout holds.</summary>
    internal virtual IEnumerable<KeyValuePair<string, object>> LayoutParts => new KeyValuePair<string, object>[0];
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(LayoutParts, OptionsLayout.LayoutVersion, stream);
    public void RestoreLayoutFromStream(Stream stream) {
        var version = LayoutSerializer.Restore(LayoutParts, stream, v => LayoutSerializer.Allow(this, BeforeLoadLayout, v));
        if (version != null && version != OptionsLayout.LayoutVersion) RaiseLayoutUpgrade(version);
        GridControl?.RefreshDataSource();
    }
    public event LayoutAllowEventHandler BeforeLoadLayout;
    public event LayoutUpgradeEventHandler LayoutUpgrade;
    public event EventHandler DataSourceChanged;
    public event KeyEventHandler KeyDown;
    public event KeyPressEventHandler KeyPress;
    public event MouseEventHandler MouseDown;
    public event MouseEventHandler MouseUp;
    public event MouseEventHandler MouseMove;
    public event EventHandler Click;
    public event EventHandler DoubleClick;
    internal void RaiseLayoutUpgrade(string previousVersion) => LayoutUpgrade?.Invoke(this, new LayoutUpgradeEventArgs(previousVersion));
    internal void RaiseDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);
    internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
    internal void RaiseKeyPress(KeyPressEventArgs e) => KeyPress?.Invoke(this, e);
    internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
    internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
    internal void RaiseMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
    internal void RaiseClick(EventArgs e) => Click?.Invoke(this, e);
    internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
    public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo GetViewInfo() => CreateViewInfo();
    protected virtual DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo() => new DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo();
    /// <summary>Writes the edited values of the focused row to the data source.</summary>
    public virtual bool UpdateCurrentRow() => true;
}
