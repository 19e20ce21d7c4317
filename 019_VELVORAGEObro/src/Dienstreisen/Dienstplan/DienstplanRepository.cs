/*
 * Loads the Dienstplan table through the base repository, adds DateTime columns Beginn and Ende,
 * and fills them after loading from the float columns _BeginnReal and _EndeReal via TimeConverter.
 */
using System;
using System.Data;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan;

public class DienstplanRepository : DataTableRepository
{
    public const string TableNameDienstplan = "Dienstplan";

    public DienstplanRepository(IDbConnector connector, ISelectQuery query) : base(connector, query)
    {
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // Only the displayed caption changes; code still addresses the column as "#Kraftfahrzeug".
        DataTable.Columns["#Kraftfahrzeug"].Caption = "Kfz";

        // These columns get their values row by row in OnLoaded.
        DataTable.Columns.Add("Beginn", typeof(DateTime));
        DataTable.Columns.Add("Ende", typeof(DateTime));
    }

    protected override void OnLoaded()
    {
        base.OnLoaded();

        foreach (DataRow row in DataTable.Rows)
        {
            SetUhrzeit(row, "_BeginnReal", "Beginn");
            SetUhrzeit(row, "_EndeReal", "Ende");
        }
    }

    private void SetUhrzeit(DataRow row, string spaltenNameReal, string spaltenNameDateTime)
    {
        // The `as float?` cast gives null for DBNull or any non-float value, so Ende or Beginn
        // becomes DBNull.
        var realTime = row[spaltenNameReal] as float?;
        row[spaltenNameDateTime] = realTime.HasValue 
            ? (object)TimeConverter.ToDateTime(DateTime.MinValue, realTime.Value)
            : DBNull.Value;
    }
}
