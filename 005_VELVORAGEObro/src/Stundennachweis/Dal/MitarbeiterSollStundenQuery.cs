/*
 * Builds a one-table select from GBMitarbeiter for the employee in MitarbeiterId, returning target
 * hours per weekday, overtime balance, entry and exit dates, the lock flag and the evaluated-until
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;


namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class MitarbeiterSollStundenQuery : ISelectQuery
    {
        public int MitarbeiterId { get; set; }

        public IEnumerable<object> Parameters { get; private set; }

        /// <summary>
        /// Each read recompiles the query and replaces Parameters, so Parameters only holds the id
        /// binding after Select has been read.
        /// </summary>
        public string Select => GetSelect();

        private  string GetSelect()
        {
            var result = new SqlKata.Query()
                .Select("Personalnr", "SollStd_Mo", "SollStd_Di", "SollStd_Mi", "SollStd_Do", "SollStd_Fr",
                    "SollStd_Sa", "SollStd_So", "Überstundensaldo", "Firmeneintritt", "Firmenaustritt", "gesperrt", "ausgewertetBis")
                .From("GBMitarbeiter")
                .Where("id", MitarbeiterId)
                .Compile();
            Parameters = result.Bindings;

            return result.RawSql;
        }

        public string TableSelect => null;
    }
}
