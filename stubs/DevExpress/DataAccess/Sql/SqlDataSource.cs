// Stand-in for DevExpress (DevExpress.DataAccess.Sql.SqlDataSource): plain Windows Forms, no look and feel of its own.
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DataAccess.Sql;

/// <summary>Named queries and the connection they run on; the stand-in runs none.</summary>
public class SqlDataSource : Component {
    /// <summary>Whether custom SQL is taken without checking.</summary>
    public static bool DisableCustomQueryValidation { get; set; }
    public SqlDataSource() { }
    public SqlDataSource(string name, DataConnectionParametersBase connectionParameters) { Name = name; ConnectionParameters = connectionParameters; }
    public string Name { get; set; }
    public string ComponentName { get; set; }
    public DataConnectionParametersBase ConnectionParameters { get; set; }
    public SqlQueryCollection Queries { get; } = new SqlQueryCollection();
}
