/*
 * Builds with SqlKata one row per GBFirma ID, with zeroed money columns for service and cost
 * offsets that are filled in later in code.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using SqlKata;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Verrechnungsliste
{
    public class VerrechnungslisteQuery : ISelectQuery
    {

        public IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

        /// <summary>
        /// Parameters is set as a side effect here, so it is only current after Select has been
        /// read.
        /// </summary>
        public string GetSelect()
        {
            var query = new Query()
                .Select("ID as #Firma")
                .SelectRaw("cast(0 as money) Verrechnung_Leistung")
                .SelectRaw("cast(0 as money) Verrechnung_Kosten")
                .From("GBFirma");

            var compiled = query.Compile(false);
            Parameters = compiled.Bindings;
            return compiled.RawSql;
        }
        public string TableSelect => null;
    }
}
