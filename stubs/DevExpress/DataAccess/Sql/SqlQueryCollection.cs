// Stand-in for DevExpress (DevExpress.DataAccess.Sql.SqlQueryCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DataAccess.Sql;

public class SqlQueryCollection : List<SqlQuery> {
}
