/*
 * Loads article-label rows through a query filtered by Id and saves them with a row order.
 * Separate methods create, rename, look up and delete labels with direct SQL.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.DAL;

public class ArtikelstammLabelRepository
    : DataRowItemRepository<ArtikelstammLabel, IArtikelstammLabel>, IArtikelstammLabelRepository
{
    /// <summary>
    /// Kept on the query, so changing it changes which rows are selected; a non-int value reads as
    /// null.
    /// </summary>
    public int? Id
    {
        get { return ((IIdSupporting)ArtikelstammQuery).Id as int?; }
        set
        {
            if (Id == value) { return; }
            ((IIdSupporting)ArtikelstammQuery).Id = value; OnPropertyChanged(nameof(Id));
        }
    }

    private IArtikelstammLabelQuery ArtikelstammQuery => (IArtikelstammLabelQuery)Query;

    public ArtikelstammLabelRepository(IDbConnector connector, IArtikelstammLabelQuery query)
        : base(connector, query)
    {
    }
    /// <summary>
    /// Numbers rows in table order and skips deleted ones, e.g. rows A, deleted B, C get Sort 0 and
    /// 1.
    /// </summary>
    private void SetSortNumber()
    {
        int i = 0;
        foreach (DataRow row in DataTable.Rows)
        {
            if (row.RowState != DataRowState.Deleted)
            {
                row["Sort"] = i++;
            }
        }
    }
    protected override void OnSaving(OleDbDataAdapter adapter)
    {
        // Renumbering runs before the base save so the new Sort values get written.
        SetSortNumber();
        base.OnSaving(adapter);
    }

    public int CreateNewLabel(string name)
    {
        // Single quotes are doubled, a null name becomes an empty string, and the trailing select
        // returns the new ID.
        string sql = "INSERT INTO GBArtikelLabel (Name) VALUES ('" + name?.Replace("'", "''") + "');Select coalesce(Scope_Identity(),@@IDENTITY);";
        return connector.ExecuteScalar<int>(sql);
    }
    public void RemoveLabel(int id)
    {
        // Link rows are deleted first so none point at the removed label.
        string sql = @$"
DELETE GBArtikelstammArtikelLabel WHERE #ArtikelLabel={id};
DELETE GBArtikelLabel WHERE ID={id};";
        connector.ExecuteNonQuery(sql);
    }
    public void RenameLabel(int id, string name)
    {
        string sql = $"UPDATE GBArtikelLabel SET Name = '{name?.Replace("'", "''")}' where ID={id}";
        connector.ExecuteNonQuery(sql);
    }
    public string? GetLabelName(int id)
    {
        string sql = $"SELECT Name from GBArtikelLabel where ID={id}";
        return connector.ExecuteScalar<string>(sql);
    }

}
