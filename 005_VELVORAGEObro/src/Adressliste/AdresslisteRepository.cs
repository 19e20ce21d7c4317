/*
 * Saves address lists. After a save, it copies the ID of the first row into the query when the
 * query supports ids, so the next load selects only that list.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System.Data;

namespace VELVORA.GEObüro.Adressliste;

public class AdresslisteRepository : DataRowItemRepository<ListenItem, IListenItem>
{
    public AdresslisteRepository(IDbConnector connector, AdresslisteQuery query) : base(connector, query)
    {
    }

    /// <summary>
    /// Each check returns early and leaves Id unchanged: no rows, a query without IIdSupporting, or
    /// a first row that has errors or whose state is Added.
    /// </summary>
    protected override void AfterUpdate()
    {
        base.AfterUpdate();

        if(HasRows() == false)
        {
            return;
        }

        if(Query is not IIdSupporting idQuery)
        {
            return;
        }

        DataRow row = GetFirstRow();
        if(IsNewRow(row) == false)
        {
            return;
        }

        idQuery.Id = GetRowId(row);
    }

    private DataRow GetFirstRow()
    {
        return DataTable.Rows[0];
    }

    private bool HasRows()
    {
        return DataTable.Rows.Count > 0;
    }

    private object GetRowId(DataRow row)
    {
        return row["ID"];
    }

    private bool IsNewRow(DataRow row)
    {
        return row.HasErrors == false && IsRowAdded(row);
    }

    private bool IsRowAdded(DataRow row)
    {
        return row.RowState != DataRowState.Added;
    }
}
