// Stand-in for DevExpress (DevExpress.DashboardCommon.ValidateDashboardCustomSqlQueryEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon;

public class ValidateDashboardCustomSqlQueryEventArgs : EventArgs {
    public ValidateDashboardCustomSqlQueryEventArgs(CustomSqlQuery query) { CustomSqlQuery = query; }
    public CustomSqlQuery CustomSqlQuery { get; }
    public bool Valid { get; set; }
}
