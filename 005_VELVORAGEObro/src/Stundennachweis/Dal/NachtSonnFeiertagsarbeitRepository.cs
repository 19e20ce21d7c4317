/*
 * Loads the employee row from NachtSonnFeiertagsarbeitQuery, makes its two hour columns writable
 * after every load, and passes that table with a month range to IPersonalKalkulator to get a log
 * table. SetMitarbeiterId must run before Load, and GetLogTable uses whatever DataTable holds when
 * it is called.
 */
using System;
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;

// ReSharper disable StringLiteralTypo

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class NachtSonnFeiertagsarbeitRepository : DataTableRepository
    {
        private readonly IPersonalKalkulator personalKalkulator;
        public NachtSonnFeiertagsarbeitQuery StundennachweisNachtSonnFeiertagsarbeitQuery => (NachtSonnFeiertagsarbeitQuery)Query;

        public NachtSonnFeiertagsarbeitRepository(IDbConnector connector, NachtSonnFeiertagsarbeitQuery query, IPersonalKalkulator personalKalkulator) : base(connector, query)
        {
            this.personalKalkulator = personalKalkulator;
            Loaded += (_, __) => SetColumnsEditable();
        }

        private void SetColumnsEditable()
        {
            foreach (var column in new[] {"Nachtarbeit", "Sonn-/Feiertagsstunden"})
            {
                SetColumnEditable(column);
            }
        }

        private void SetColumnEditable(string column)
        {
            // A column missing from the loaded table is skipped instead of throwing.
            if (DataTable.Columns.Contains(column))
            {
                DataTable.Columns[column].ReadOnly = false;
            }
        }

        public void SetMitarbeiterId(int mitarbeiterId)
        {
            StundennachweisNachtSonnFeiertagsarbeitQuery.MitarbeiterId =
                mitarbeiterId;
        }

        public DataTable GetLogTable(DateTime firstDayOfMonth)
        {
            // The end bound is one month after the start, so the first of a month yields the first
            // of the next month, not the last day of the month.
            var lastDayOfMonth = firstDayOfMonth.AddMonths(1);
            return personalKalkulator.CalcZuschussStunden(DataTable, firstDayOfMonth, lastDayOfMonth, auchAusgewertete: true);
        }
    }
}
