// Stand-in for DevExpress (DevExpress.DataAccess.Sql.CustomSqlQuery): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DataAccess.Sql;

public class CustomSqlQuery : SqlQuery {
    public CustomSqlQuery() { }
    public CustomSqlQuery(string name, string sql) { Name = name; Sql = sql; }
    public string Sql { get; set; }
}
