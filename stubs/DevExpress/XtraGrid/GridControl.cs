// Stand-in for DevExpress (DevExpress.XtraGrid.GridControl): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid;

public class GridControl : UserControl, ISupportInitialize, ISupportXtraSerializer {
    /// <summary>Whether the grid or one of its editors has the focus.</summary>
    public bool IsFocused => ContainsFocus;
    public const int InvalidRowHandle = -2147483648;
    public const int NewItemRowHandle = -2147483647;
    public const int AutoFilterRowHandle = -2147483646;
    object dataSource;
    BaseView mainView;
    /// <summary>The Windows Forms grid that shows the rows of the main view.</summary>
    internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 24 };
    public GridControl() { Controls.Add(Grid); Grid.KeyDown += (s, e) => { if (ProcessGridKeys(e, false)) e.Handled = true; }; }
    public object DataSource { get => dataSource; set { dataSource = value; RefreshDataSource(); DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
    public string DataMember { get; set; } = "";
    public BaseView MainView { get => mainView; set { mainView = value; if (value == null) return; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); value.GridControl = this; RefreshDataSource(); ViewRegistered?.Invoke(this, new ViewOperationEventArgs(value)); } }
    public ViewCollection ViewCollection { get; } = new ViewCollection();
    public ViewCollection Views => ViewCollection;
    BaseView focusedView;
    public BaseView FocusedView { get => focusedView ?? MainView; set => focusedView = value; }
    public void SaveLayoutToStream(Stream stream) => MainView?.SaveLayoutToStream(stream);
    /// <summary>The rows of the main view, with the texts of its visible columns, as an HTML table.</summary>
    internal string ToHtmlTable() {
        if (!(MainView is ColumnView view)) return DevExpress.XtraPrinting.HtmlExport.Table(new string[0], new string[0][]);
        var columns = view.VisibleColumns;
        return DevExpress.XtraPrinting.HtmlExport.Table(columns.Select(c => c.GetCaption()), Enumerable.Range(0, view.RowCount).Select(i => columns.Select(c => view.GetRowCellDisplayText(i, c))));
    }
    public void ExportToHtml(Stream stream) => DevExpress.XtraPrinting.HtmlExport.WritePage(stream, ToHtmlTable());
    public void ExportToHtml(Stream stream, DevExpress.XtraPrinting.HtmlExportOptions options) => ExportToHtml(stream);
    public void RestoreLayoutFromStream(Stream stream) => MainView?.RestoreLayoutFromStream(stream);
    public BaseView GetViewAt(Point point) => MainView;
    public GridLevelTree LevelTree { get; } = new GridLevelTree();
    public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
    public DevExpress.XtraEditors.ControlNavigator EmbeddedNavigator { get; } = new DevExpress.XtraEditors.ControlNavigator();
    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    public ToolTipController ToolTipController { get; set; }
    public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
    /// <summary>The stand-in does not print.</summary>
    public bool IsPrinting => false;
    public void BeginUpdate() => SuspendLayout();
    public void EndUpdate() => ResumeLayout();
    /// <summary>Shows the data source again through the main view.</summary>
    public void RefreshDataSource() => (mainView as GridView)?.Bind();
    /// <summary>Finishes setting up the views at once, so that their columns exist before the grid is shown.</summary>
    public void ForceInitialize() => RefreshDataSource();
    public bool ShowOnlyPredefinedDetails { get; set; }
    public void BeginInit() { }
    public void EndInit() => RefreshDataSource();
    public event KeyEventHandler ProcessGridKey;
    public event EventHandler DataSourceChanged;
    /// <summary>Handles a key pressed in the grid; true when the key was handled.</summary>
    protected virtual bool ProcessGridKeys(KeyEventArgs e, bool onlyEvent) { ProcessGridKey?.Invoke(this, e); return e.Handled; }
    /// <summary>Runs when the grid is loaded.</summary>
    protected virtual void OnLoaded() { }
    protected override void OnLoad(EventArgs e) { base.OnLoad(e); OnLoaded(); }
    public event ViewOperationEventHandler ViewRegistered;
    public event ViewOperationEventHandler ViewRemoved;
    protected override void OnHandleDestroyed(EventArgs e) { if (mainView != null && !RecreatingHandle) ViewRemoved?.Invoke(this, new ViewOperationEventArgs(mainView)); base.OnHandleDestroyed(e); }
}
