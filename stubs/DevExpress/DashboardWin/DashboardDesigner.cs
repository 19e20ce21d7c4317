// Stand-in for DevExpress (DevExpress.DashboardWin.DashboardDesigner): plain Windows Forms, no look and feel of its own.
using DevExpress.DashboardCommon;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardWin;

/// <summary>
/// Edits a dashboard: the stand-in lists the dashboard's data sources and their queries and offers
/// no designer surface.
/// </summary>
public class DashboardDesigner : Control {
    Dashboard dashboard;
    readonly ListBox list = new ListBox { Dock = DockStyle.Fill };
    public DashboardDesigner() { Controls.Add(list); }
    public Dashboard Dashboard {
        get => dashboard;
        set {
            dashboard = value;
            list.Items.Clear();
            if (value == null) return;
            foreach (var dataSource in value.DataSources) {
                var args = new DashboardConfigureDataConnectionEventArgs(dataSource.Name, dataSource.ConnectionParameters);
                ConfigureDataConnection?.Invoke(this, args);
                foreach (var query in dataSource.Queries.OfType<CustomSqlQuery>()) ValidateCustomSqlQuery?.Invoke(this, new ValidateDashboardCustomSqlQueryEventArgs(query));
            }
            DashboardLoaded?.Invoke(this, new DashboardLoadedEventArgs(value));
            foreach (var dataSource in value.DataSources) list.Items.Add(dataSource.Name + " (" + dataSource.Queries.Count + ")");
        }
    }
    public DashboardActionOnClose ActionOnClose { get; set; }
    /// <summary>Raises DashboardSaving for the dashboard shown.</summary>
    public void SaveDashboard() { if (dashboard != null) DashboardSaving?.Invoke(this, new DashboardSavingEventArgs(dashboard)); }
    public event EventHandler<DashboardLoadedEventArgs> DashboardLoaded;
    public event EventHandler<DashboardConfigureDataConnectionEventArgs> ConfigureDataConnection;
    public event EventHandler<ValidateDashboardCustomSqlQueryEventArgs> ValidateCustomSqlQuery;
    public event EventHandler<DashboardSavingEventArgs> DashboardSaving;
}
