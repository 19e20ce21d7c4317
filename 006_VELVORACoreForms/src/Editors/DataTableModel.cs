/*
 * Loads the query built by the filter model into one long-lived DataTable. ReloadData takes the
 * select text from GetSelect and refills Table in place, so anything bound to it sees the new
 * rows.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using NLog;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;

namespace VELVORA.Core.Forms.Editors;

public class DataTableModel : FilterModel {

    private static Logger Logger = LogManager.GetCurrentClassLogger();

    public DataTable Table { get; set; }

    /// <summary>
    /// Must be assigned before the first reload, because Load opens its connection through it and
    /// casts the result to SqlConnection.
    /// </summary>
    public static EFConnectionFactory connectionFactory = null;

    private readonly IDbConnector connector;

    public DataTableModel(IDbConnector connector, FilteredQueryBuilder queryBuilder) : base(queryBuilder) {
        this.connector = connector;
        Table = new DataTable();
    }

    protected override void ReloadData() {
        var select = GetSelect();
        Load(select);
    }

    private void Load(string select) {
        // An empty select leaves the earlier rows untouched.
        if (string.IsNullOrEmpty(select)) {
            return;
        }
        using var connection = (SqlConnection)connectionFactory.CreateConnection(null);
        connection.Open();
        connection.SetIsolationLevelToReadWithNoLock();
        using var command = connection.CreateCommand();
        command.CommandText = select;
        using var adapter = new SqlDataAdapter(command);
        LogWriter.Trace(Logger, this, select, null, MethodBase.GetCurrentMethod().Name);
        // The schema is read only on the first load; later reloads keep those columns and keys.
        if (Table.Columns.Count == 0) {
            adapter.FillSchema(Table, SchemaType.Source);
        }
        // Constraints of an owning DataSet are switched off while the rows are cleared and
        // refilled, then switched back on.
        if(Table.DataSet!=null)
            Table.DataSet.EnforceConstraints = false;

        Table.BeginLoadData();
        Table.Clear();
        using var reader = command.ExecuteReader(CommandBehavior.SequentialAccess);
        Table.Load(reader);
        Table.EndLoadData();
        if (Table.DataSet != null)
            Table.DataSet.EnforceConstraints = true;

        LogWriter.Trace(Logger, this, $"Geladene Zeilen={Table.Rows.Count}", null, MethodBase.GetCurrentMethod().Name);
    }
}
