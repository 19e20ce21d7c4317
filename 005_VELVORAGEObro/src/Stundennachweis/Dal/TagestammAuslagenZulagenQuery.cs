/*
 * Builds with SqlKata a per-day sum of daily allowances, supplements and expenses from
 * GBTagestamm. An inner join limits it to the dates and employee stored in the #Stundennachweis
 * temp table. That table is created and filled by StundenZuTätigkeitenOrAuftragRepository, so this
 * query only works on the same connection after that fill. Reading Select sets Parameters as a
 * side effect.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class TagestammAuslagenZulagenQuery : ISelectQuery
    {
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
            // isnull turns NULL amounts into 0 before summing, and grouping by Datum gives one row
            // per day that has at least one GBTagestamm entry matching the temp table.
            var query =
                new SqlKata.Query()
                .Comment("StundennachweisStammdatenQuery->GetSelect")
                .Select("Datum")
                .SelectRaw("sum( isnull(TGsteuerfrei,0)) as 'Tagegeld frei'")
                .SelectRaw("sum(isnull(TGsteuerpflichtig,0)) as 'Tagegeld stpf'")
                .SelectRaw("sum(isnull(Zulage1,0)) as 'Zulage 1'")
                .SelectRaw("sum(isnull(Zulage2,0)) as 'Zulage 2'")
                .SelectRaw("sum(isnull(Zulage3,0)) as 'Zulage 3'")
                .SelectRaw("sum(isnull(Auslagen,0)) as 'Auslagen'")
                .From("GBTagestamm")
                .Join("#Stundennachweis", j => j.On("GBTagestamm.Datum", "Datum1").On("GBTagestamm.#Mitarbeiter", "mitarbeiterID"))
                .GroupBy("Datum");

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
