// Stand-in for DevExpress (DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DataAccess.ConnectionParameters;

public enum MsSqlAuthorizationType {
    Windows,
    SqlServer
}
