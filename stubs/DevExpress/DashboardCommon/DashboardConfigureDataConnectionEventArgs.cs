// Stand-in for DevExpress (DevExpress.DashboardCommon.DashboardConfigureDataConnectionEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DashboardCommon;

public class DashboardConfigureDataConnectionEventArgs : EventArgs {
    public DashboardConfigureDataConnectionEventArgs(string dataSourceName, DataConnectionParametersBase connectionParameters) { DataSourceName = dataSourceName; ConnectionParameters = connectionParameters; }
    public string DataSourceName { get; }
    public DataConnectionParametersBase ConnectionParameters { get; set; }
}
