/*
 * Describes a SqlKata select of Sollstunden and Datum from GBTagestamm for one employee between
 * Von and Bis. Each read of Select compiles the query anew and replaces Parameters with its
 * bindings, so the properties must be set first and Select must be read before Parameters.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class TagesstammSollStundenQuery : ISelectQuery
    {
        public int MitarbeiterId { get; set; }
        public DateTime Von { get; set; }
        public DateTime Bis { get; set; }
        public IEnumerable<object> Parameters { get; private set; }

        public string Select
        {
            get
            {
                return GetSelect();
            }
        }

        private string GetSelect()
        {
            // WhereBetween includes both Von and Bis.
            var query = new SqlKata.Query()
                .Select("Sollstunden", "Datum")
                .From("GBTagestamm")
                .Where("#mitarbeiter", MitarbeiterId)
                .WhereBetween("Datum", Von, Bis);

            var compiled = query.Compile(false);
            Parameters = compiled.Bindings;
            return compiled.RawSql;
        }

        public string TableSelect
        {
            get { return null; }
        }
    }
}
