// Stand-in for DevExpress (DevExpress.DashboardCommon.DashboardSqlDataSource): plain Windows Forms, no look and feel of its own.
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon;

public class DashboardSqlDataSource : SqlDataSource {
    public DashboardSqlDataSource() { }
    public DashboardSqlDataSource(string name, DataConnectionParametersBase connectionParameters) : base(name, connectionParameters) { }
}
