/*
 * Address-list repository that, after each update, can copy the ID column of the first table row
 * into its query when that query supports IDs and the row passes IsNewRow.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Adressliste;

public class AdresslisteRepository : DataRowItemRepository<AdresslisteItem, IAdresslisteItem>
{
    public AdresslisteRepository(IDbConnector connector, AdresslisteQuery query) : base(connector, query)
    {
    }

    protected override void AfterUpdate()
    {
        base.AfterUpdate();
        // An empty table skips the ID hand-off, so GetFirstRow never indexes Rows[0] when there
        // are zero rows.
        if (HasRows()) {
            if (Query is IIdSupporting query) {
                var firstRow = GetFirstRow();
                if (IsNewRow(firstRow)) {
                    query.Id = GetRowId(firstRow);
                }
            }
        }
    }

    private DataRow GetFirstRow() => DataTable.Rows[0];

    private bool HasRows() => DataTable.Rows.Count > 0;

    /// <summary>
    /// Returns the column named ID as an unconverted object; DataRow's indexer throws if no such
    /// column exists.
    /// </summary>
    private object GetRowId(DataRow row) => row["ID"];

    private bool IsNewRow(DataRow row) => !row.HasErrors && IsRowAdded(row);

    private bool IsRowAdded(DataRow row) => !(row.RowState == DataRowState.Added);
}
