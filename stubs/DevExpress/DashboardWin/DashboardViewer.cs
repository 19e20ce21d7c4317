// Stand-in for DevExpress (DevExpress.DashboardWin.DashboardViewer): plain Windows Forms, no look and feel of its own.
using System.IO;
using DevExpress.DashboardCommon;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardWin;

/// <summary>
/// Shows a dashboard: the stand-in lists its title and data sources and runs no query, so each
/// data source is shown as not loaded.
/// </summary>
public class DashboardViewer : Control, System.ComponentModel.ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
    Dashboard dashboard;
    /// <summary>The host of the item viewers; it stays empty.</summary>
    readonly Panel itemHost = new Panel { Dock = DockStyle.Fill };
    readonly Label text = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 80 };
    public DashboardViewer() { Controls.Add(itemHost); Controls.Add(text); }
    public DashboardViewer(System.ComponentModel.IContainer container) : this() { container?.Add(this); }
    public Dashboard Dashboard { get => dashboard; set { dashboard = value; ShowDashboard(); if (value != null) DashboardLoaded?.Invoke(this, new DashboardLoadedEventArgs(value)); } }
    public bool AllowPrintDashboardItems { get; set; }
    public DashboardPrintPreviewOptions PrintPreviewOptions { get; } = new DashboardPrintPreviewOptions();
    public void LoadDashboard(Stream stream) { var d = new Dashboard(); d.LoadFromXml(stream); Dashboard = d; }
    /// <summary>Asks for the connection of each data source and has its queries checked; no query runs.</summary>
    public void ReloadData() {
        if (dashboard == null) return;
        foreach (var dataSource in dashboard.DataSources) {
            var args = new DashboardConfigureDataConnectionEventArgs(dataSource.Name, dataSource.ConnectionParameters);
            ConfigureDataConnection?.Invoke(this, args);
            dataSource.ConnectionParameters = args.ConnectionParameters;
            foreach (var query in dataSource.Queries.OfType<CustomSqlQuery>()) ValidateCustomSqlQuery?.Invoke(this, new ValidateDashboardCustomSqlQueryEventArgs(query));
        }
        ShowDashboard();
    }
    void ShowDashboard() => text.Text = dashboard == null ? "" : (dashboard.Title ?? "") + Environment.NewLine + string.Join(Environment.NewLine, dashboard.DataSources.Select(d => d.Name + ": nicht geladen"));
    public event EventHandler<DashboardLoadedEventArgs> DashboardLoaded;
    public event EventHandler<DashboardConfigureDataConnectionEventArgs> ConfigureDataConnection;
    public event EventHandler<ValidateDashboardCustomSqlQueryEventArgs> ValidateCustomSqlQuery;
}
