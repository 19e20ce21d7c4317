/*
 * Loads file records and turns edits into storage-location moves instead of plain row updates.
 * Saving a changed row writes a GBLagerortHistorie entry with the current user and time, updates
 * #Lagerort in GBAuftrag, and then tells the adapter to skip its own update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Aktenfinder.Conditions;

namespace VELVORA.GEObüro.Aktenfinder.Models;

public class AkteRepository : DataTableRepository
{
    /// <summary>
    /// The user id is requested at save time, not at construction.
    /// </summary>
    private readonly Func<int> GetUserId;

    public AkteRepository(IDbConnector connector,
        LagerortCondition condition,
        Func<int> GetUserId)
        : base(connector, new AkteQuery(condition))
    {
        this.GetUserId = GetUserId;

        LoadWithSchema = false; // # macht kein Schema
    }

    internal IEnumerable<IAkte> GetAkten()
    {
        foreach(DataRow row in DataTable.Rows)
            yield return new Akte(row);
    }

    protected override void OnAdapterCreated(OleDbDataAdapter adapter)
    {
        base.OnAdapterCreated(adapter);

        adapter.RowUpdating += adapter_RowUpdating;
    }

    private void adapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
    {
        // Only updates are intercepted, and inserted or deleted rows go through the adapter as
        // usual.
        if(e.StatementType == StatementType.Update)
        {
            UpdateLog(e.Row);
            UpdateLagerort(e.Row);

            // weil kein Update hier passieren soll ...
            e.Row.AcceptChanges();
            e.Status = UpdateStatus.SkipCurrentRow;
        }
    }

    private void UpdateLog(DataRow dataRow)
    {
        string sql = @"Insert INTO GBLagerortHistorie (#Auftrag, #Lagerort, #Benutzer, Datum, Bemerkung)
											values (?,?,?,?,?)";
        var akte = new Akte(dataRow);

        // The arguments bind to the ? placeholders by position, in the column order of the INSERT.
        connector.ExecuteNonQuery(sql, akte.AuftragId, akte.LagerortId, GetUserId.Invoke(), DateTime.Now, akte.Bemerkung);
    }

    private void UpdateLagerort(DataRow row)
    {
        string sql = "Update GBAuftrag SET #Lagerort = ? where ID = ?";
        var akte = new Akte(row);

        connector.ExecuteNonQuery(sql, akte.LagerortId, akte.AuftragId);
    }

    public BindingList<IAkte> ToBindingList()
    {
        var resultItems = dataTable
                .AsEnumerable()
                .Select(row => new Akte(row))
                .ToList<IAkte>();

        return new BindingList<IAkte>(resultItems);
    }
}
