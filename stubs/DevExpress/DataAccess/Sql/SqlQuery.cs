// Stand-in for DevExpress (DevExpress.DataAccess.Sql.SqlQuery): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DataAccess.Sql;

public abstract class SqlQuery {
    public string Name { get; set; }
}
