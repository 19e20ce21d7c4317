/*
 * Selects the participants of the business trips dated in the roster's week: trip, employee,
 * driver flag, start place and end place. The trip table is joined only to filter on its date.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    /// <summary>
    /// The employees of the business trips of the roster's week: who drives and where each one
    /// starts and ends.
    /// </summary>
    public class DienstplanDienstreiseMitarbeiterQuery : ISelectQuery
    {
        private readonly DienstplanParameter parameter;

        public DienstplanDienstreiseMitarbeiterQuery(DienstplanParameter parameter)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// This is read on each access, so later changes to the shared parameter apply. For
        /// example, Monday 14:00 to Sunday becomes Monday 00:00 up to, but not including, the next
        /// Monday 00:00.
        /// </summary>
        public IEnumerable<object> Parameters => new object[] { parameter.DatumVon.Date, parameter.DatumBis.Date.AddDays(1) };

        public string Select => @"
SELECT GBDienstreiseMitarbeiter.ID,
	GBDienstreiseMitarbeiter.#Dienstreise,
	GBDienstreiseMitarbeiter.#Mitarbeiter,
	GBDienstreiseMitarbeiter.Fahrer,
	GBDienstreiseMitarbeiter.#BeginnEndeOrt#BeginnOrt,
	GBDienstreiseMitarbeiter.#BeginnEndeOrt#EndeOrt
FROM GBDienstreiseMitarbeiter
JOIN GBDienstreise ON GBDienstreise.ID = GBDienstreiseMitarbeiter.#Dienstreise
WHERE GBDienstreise.Datum >= ? AND GBDienstreise.Datum < ?";

        public string TableSelect => null;
    }
}
