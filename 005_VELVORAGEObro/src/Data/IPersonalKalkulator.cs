/*
 * Staff time calculations over a date range. It computes supplementary hours into a table, fills a
 * per-employee evaluation from day-sheet data sets, and builds the employee SQL statement.
 */
using System;
using System.Collections;
using System.Data;

namespace VELVORA.GEObüro.Data
{
    public interface IPersonalKalkulator
    {
        DataTable CalcZuschussStunden(DataTable t, DateTime start, DateTime ende, bool auchAusgewertete);

        void FillMitarbeiterAuswertung(DataTable dataTable, DateTime start, DateTime ende, bool auchAusgewertete, DataSet dataSetTagezeile,
            DataSet dataSetTagestamm, Hashtable gearbeiteteTage, bool withInfo = false);

        string GetMitarbeiterSqlStatement(string nur1Mit, DateTime startDatum, DateTime endeDatum);
    }
}
