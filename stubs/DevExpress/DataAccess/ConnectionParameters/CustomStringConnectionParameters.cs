// Stand-in for DevExpress (DevExpress.DataAccess.ConnectionParameters.CustomStringConnectionParameters): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DataAccess.ConnectionParameters;

public class CustomStringConnectionParameters : DataConnectionParametersBase {
    public CustomStringConnectionParameters() { }
    public CustomStringConnectionParameters(string connectionString) { ConnectionString = connectionString; }
    public string ConnectionString { get; set; }
}
