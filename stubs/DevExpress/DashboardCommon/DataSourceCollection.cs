// Stand-in for DevExpress (DevExpress.DashboardCommon.DataSourceCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon;

public class DataSourceCollection : List<SqlDataSource> {
    /// <summary>The data source of the given name, or null.</summary>
    public SqlDataSource this[string name] => this.FirstOrDefault(d => d.Name == name);
}
