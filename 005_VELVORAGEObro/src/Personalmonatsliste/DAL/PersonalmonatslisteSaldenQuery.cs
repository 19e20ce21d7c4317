/*
 * Builds the query for the stored per-employee balances and names their columns, which
 * PersonalmonatslisteSaldenRepository uses to read and write them. Select compiles a SqlKata query
 * for employees active in the period set by SetStartEndeDates, restricted by user rights and firm,
 * and records its bindings in Parameters. TableSelect lists only ID and the stored balance
 * columns.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.Core.Extensions;

namespace VELVORA.GEObüro.Personalmonatsliste.DAL
{
    public class PersonalmonatslisteSaldenQuery : ISelectQuery
    {
        private readonly IFirmaSelection firma;
        private readonly Func<bool> allowMitarbeiterChanging;
        private readonly Func<int> getUserId;
        private DateTime startDate;
        private DateTime endDate;

        public string ColumnUrlaubAlt => "Urlaub_Alt";

        public string ColumnUrlaubAkt => "Urlaub_Akt";

        public string ColumnSonderurlaub => "Sonderurlaub";

        public string ColumnKrank => "Krank";

        public string ColumnÜberstundensaldo => "Überstundensaldo";

        /// <summary>
        /// These names double as aliases in Select and TableSelect; the underscore-prefixed ones
        /// appear only in Select.
        /// </summary>
        public string ColumnAusgewertetBis => "ausgewertet_bis";

        public string ColumnFirmeneintritt => "_Firmeneintritt";

        public PersonalmonatslisteSaldenQuery(IFirmaSelection firma, Func<bool> allowMitarbeiterChanging,
            Func<int> getUserId)
        {
            this.getUserId = getUserId;
            this.allowMitarbeiterChanging = allowMitarbeiterChanging;
            this.firma = firma;
        }

        public IEnumerable<object> Parameters { get; private set; }

        public string Select
        {
            get
            {
                var startDateIso = startDate.ToIso8601();
                var endDateIso = endDate.ToIso8601();

                // An employee is included if not blocked before the start, joined before the end
                // and not left before the start, so the end date is exclusive. Dates are bound as
                // ISO 8601 strings.
                var query = new SqlKata.Query()
                    .Select(
                        "ID",
                        "ID as #Mitarbeiter",
                        "PersonalNr",
                        $"{ColumnUrlaubAlt}",
                        $"{ColumnUrlaubAkt}",
                        $"{ColumnSonderurlaub}",
                        $"{ColumnKrank}",
                        $"{ColumnÜberstundensaldo}",
                        $"ausgewertetBis as {ColumnAusgewertetBis}",
                        "UrlaubsStdProTag as _UrlaubsStdProTag",
                        "Urlaubstage as _Urlaubstage",
                        $"Firmeneintritt as {ColumnFirmeneintritt}")
                    .From("GBMitarbeiter")
                    .WhereRaw("(gesperrt is null or gesperrt>?)", startDateIso)
                    .WhereDate("Firmeneintritt", "<", endDateIso)
                    .WhereRaw("(Firmenaustritt is null or Firmenaustritt>?)", startDateIso);

                // Users who may not change employees see only rows whose #Benutzer equals their
                // own ID; both delegates are called on every read.
                if (allowMitarbeiterChanging() == false)
                {
                    query.Where("#Benutzer", getUserId());
                }

                // A null or negative FirmaId applies no firm filter.
                if (firma.FirmaId != null && firma.FirmaId >= 0)
                {
                    query.Where("#Firma", firma.FirmaId);
                }

                query.OrderBy("GBMitarbeiter.Name");
                
                var compiled = query.Compile();
                // Parameters holds the bindings of this read, so Select must be read before
                // Parameters.
                Parameters = compiled.Bindings;
                return compiled.RawSql;
            }
        }

        public string TableSelect => $@"
SELECT
	ID,
	{ColumnUrlaubAlt},
	{ColumnUrlaubAkt},
	{ColumnSonderurlaub},
	{ColumnKrank},
	{ColumnÜberstundensaldo},
	ausgewertetBis as {ColumnAusgewertetBis}
FROM GBMitarbeiter";

        public void SetStartEndeDates(DateTime startDate, DateTime endDate)
        {
            this.endDate = endDate;
            this.startDate = startDate;
        }
    }
}
