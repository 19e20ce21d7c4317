/*
 * Builds the SQL for the earliest evaluated-until date over all employees who have no exit date
 * and are not blocked, optionally limited to one firm.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Personalmonatsliste.DAL
{
    public class PersonalmonatslisteAusgewertetBisDatumQuery : ISelectQuery
    {
        private readonly IFirmaSelection firma;

        public PersonalmonatslisteAusgewertetBisDatumQuery(IFirmaSelection firma)
        {
            this.firma = firma;
        }

        public IEnumerable<object> Parameters { get; private set; }

        public string Select
        {
            get
            {
                // If ausgewertetBis is null or earlier than Firmeneintritt, the day before entry
                // counts instead, so a never-evaluated employee pulls the minimum back to just
                // before joining.
                var query = new SqlKata.Query()
                    .SelectRaw("min (case when ausgewertetBis >= Firmeneintritt then ausgewertetBis else dateadd(d,-1,Firmeneintritt) end)")
                    .From("GBMitarbeiter")
                    .WhereNull("Firmenaustritt")
                    .WhereNull("gesperrt");

                // A null or negative FirmaId applies no firm filter.
                if (firma.FirmaId != null && firma.FirmaId >= 0)
                {
                    query.Where("#Firma", firma.FirmaId);
                }

                // Parameters is filled only as a side effect of reading Select, so Select must be
                // read first.
                var compiled = query.Compile();
                Parameters = compiled.Bindings;
                return compiled.RawSql;
            }
        }

        public string TableSelect => null;
    }
}
