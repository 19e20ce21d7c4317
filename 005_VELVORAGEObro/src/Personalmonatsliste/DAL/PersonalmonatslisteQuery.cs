/*
 * Supplies the SQL for the personal monthly list, generated by IPersonalKalkulator for the period
 * last given to SetStartEndeDates; until then both dates are default(DateTime). The query has no
 * bind parameters and no table select.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Personalmonatsliste.DAL
{
    public class PersonalmonatslisteQuery : ISelectQuery
    {
        private readonly IPersonalKalkulator personalKalkulator;
        private DateTime startDate;
        private DateTime endDate;

        public PersonalmonatslisteQuery(IPersonalKalkulator personalKalkulator)
        {
            this.personalKalkulator = personalKalkulator;
        }

        public IEnumerable<object> Parameters => null;

        /// <summary>
        /// The SQL is regenerated on each read, so a date change takes effect on the next load.
        /// </summary>
        public string Select => personalKalkulator.GetMitarbeiterSqlStatement(string.Empty, startDate, endDate);

        public string TableSelect => null;

        public void SetStartEndeDates(DateTime startDate, DateTime endDate)
        {
            this.endDate = endDate;
            this.startDate = startDate;
        }
    }
}
