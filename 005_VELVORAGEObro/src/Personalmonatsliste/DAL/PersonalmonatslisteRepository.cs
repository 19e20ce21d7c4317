/*
 * Loads the per-employee monthly evaluation table and enriches it after each load through
 * IPersonalKalkulator, which also fills a per-employee table of worked days. The period from
 * SetStartEndeDates is kept for both the query and the calculator. A separate query supplies the
 * earliest evaluated-until date as the default start.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Personalmonatsliste.DAL
{
    public class PersonalmonatslisteRepository : DataTableRepository
    {
        private readonly PersonalmonatslisteAusgewertetBisDatumQuery ausgewertetBisDatumQuery;
        private readonly IPersonalKalkulator personalKalkulator;
        private DateTime startDate;
        private DateTime endDate;

        private PersonalmonatslisteQuery PersonalmonatslisteQuery => (PersonalmonatslisteQuery)Query;

        public PersonalmonatslisteRepository(IDbConnector connector, PersonalmonatslisteQuery query,
            PersonalmonatslisteAusgewertetBisDatumQuery ausgewertetBisDatumQuery, IPersonalKalkulator personalKalkulator)
            : base(connector, query)
        {
            this.personalKalkulator = personalKalkulator;
            this.ausgewertetBisDatumQuery = ausgewertetBisDatumQuery;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Columns are made writable first so the following calculator calls can write into the
            // loaded rows.
            SetColumnsWriteable();
            personalKalkulator.CalcZuschussStunden(DataTable, startDate, endDate, false);

            gearbeiteteTage.Clear();
            personalKalkulator.FillMitarbeiterAuswertung(DataTable, startDate, endDate, 
                false, null, null, gearbeiteteTage, false);
            // The ID primary key enables the Rows.Find lookup in the Salden calculation, and
            // AcceptChanges keeps computed values from counting as pending changes.
            DataTable.PrimaryKey = new[] { DataTable.Columns["ID"] };
            DataTable.AcceptChanges();
        }

        private void SetColumnsWriteable()
        {
            foreach (DataColumn column in DataTable.Columns)
            {
                column.ReadOnly = false;
            }
        }

        public void SetStartEndeDates(DateTime startDate, DateTime endDate)
        {
            this.endDate = endDate;
            this.startDate = startDate;

            PersonalmonatslisteQuery.SetStartEndeDates(startDate, endDate);
        }

        public DateTime GetStartDate()
        {
            // Arguments are evaluated left to right, so Select fills Parameters before ToArray
            // reads it.
            return connector.ExecuteScalar<DateTime>(ausgewertetBisDatumQuery.Select, ausgewertetBisDatumQuery.Parameters.ToArray());
        }

        public DateTime[] GetGearbeiteteTage(int mitarbeiterId)
        {
            // An ID without an entry yields null, since Hashtable returns null for a missing key.
            return (DateTime[])gearbeiteteTage[mitarbeiterId];
        }

        private Hashtable gearbeiteteTage = new Hashtable();
    }
}
