/*
 * Before the base save runs, clears job columns on modified rows whose drucken flag changed, so
 * the cleared values are written in the same save.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Drucken;
using VELVORA.GEObüro.Domain.Drucken;

namespace VELVORA.GEObüro.DAL.Drucken;

public class DrucklisteRepository : DataRowItemRepository<DrucklisteItem, IDrucklisteItem>
{
    public DrucklisteRepository(IDbConnector connector, DrucklisteQuery query)
        : base(connector, query)
    {
    }

    protected override void OnSaving(OleDbDataAdapter adapter)
    {
        foreach (DataRow d in dataTable.Rows)
        {
            // A change from original false to current true matches here first, so the else branch
            // only handles false to DBNull and clears just Ausführender_Computer.
            if (StatusChangedToBereit(d))
            {
                ResetAusführenderComputer(d);
                ResetDruckMeldung(d);
            }
            else if (StatusChangedFromErledigt(d))
            {
                ResetAusführenderComputer(d);
            }
        }

        // Runs after the loop so the base save picks up the cleared columns.
        base.OnSaving(adapter);
    }

    private bool StatusChangedFromErledigt(DataRow row)
    {
        if (row.RowState == DataRowState.Modified)
        {
            if (false.Equals(row[@"drucken", DataRowVersion.Original]))
                return !false.Equals(row[@"drucken"]);
        }

        return false;
    }

    private bool StatusChangedToBereit(DataRow row)
    {
        if (row.RowState == DataRowState.Modified)
        {
            // An original DBNull also passes this test, so DBNull to true clears both columns.
            if (!true.Equals(row[@"drucken", DataRowVersion.Original]))
                return true.Equals(row[@"drucken"]);
        }

        return false;
    }

    private void ResetAusführenderComputer(DataRow row)
        => row[@"Ausführender_Computer"] = DBNull.Value;

    private void ResetDruckMeldung(DataRow row)
        => row[@"DruckMeldung"] = DBNull.Value;
}
