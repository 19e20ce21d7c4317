using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Dienstreisen.Dienstplan
{
    /// <summary>
    /// The business trips from the first to the last day of the roster's week, with the columns
    /// that the roster and its report read.
    /// </summary>
    public class DienstplanQuery : ISelectQuery
    {
        private readonly DienstplanParameter parameter;

        public DienstplanQuery(DienstplanParameter parameter)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// The first day and the day after the last; the range is half-open.
        /// </summary>
        public IEnumerable<object> Parameters => new object[] { parameter.DatumVon.Date, parameter.DatumBis.Date.AddDays(1) };

        public string Select => @"
SELECT GBDienstreise.ID,
	GBDienstreise.Datum,
	GBDienstreise.Datum AS _Datum,
	GBDienstreise.#Kraftfahrzeug,
	GBDienstreise.Beginn AS _BeginnReal,
	GBDienstreise.Ende AS _EndeReal,
	GBDienstreise.#Gemarkung,
	GBDienstreise.#Instrument,
	GBDienstreise.#Begründung,
	GBDienstreise.Bemerkung AS _Bemerkung
FROM GBDienstreise
WHERE GBDienstreise.Datum >= ? AND GBDienstreise.Datum < ?
ORDER BY GBDienstreise.Datum, GBDienstreise.Beginn";

        public string TableSelect => null;
    }
}
