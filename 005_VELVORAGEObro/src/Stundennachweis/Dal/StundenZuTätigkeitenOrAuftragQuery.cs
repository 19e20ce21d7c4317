/*
 * Compiles the per-day hour report for one month. An inner query starts from the #Stundennachweis
 * temp table and left-joins day entries, day records, orders and activity types. The outer query
 * then sums hours and breaks per activity group, date and order-or-activity label. OnlyDiff,
 * Monat, SollStundenCondition and the Kurzname callback are read at compile time, so they must be
 * set before Select is read, and each read also refreshes Parameters.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class StundenZuTätigkeitenOrAuftragQuery : ISelectQuery
    {
        private const int DIFF_TÄTIGKEITSART = 5;
        private readonly Func<bool> showKurzname;
        public string SollStundenCondition { get; set; }
        public DateTime Monat { get; set; }
        public bool OnlyDiff { get; set; }

        public StundenZuTätigkeitenOrAuftragQuery(Func<bool> showKurzname)
        {
            this.showKurzname = showKurzname;
        }

        public  IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

        public string TableSelect => null;

        public string GetSelect()
        {
            var stundenNachweisQuery = GetStundenNachweisQuery();

            // Grouping by the label in raw SQL works because that column is an alias coming out of
            // subquery a.
            var result = new SqlKata.Query()
                .Comment("StundennachweisPivotQuery->GetSelect")
                .SelectRaw("isnull([Auftrag/Sonstiges],'') [Auftrag/Sonstiges]")
                .SelectRaw("a.Datum1 as Datum")
                .SelectRaw("sum( isnull(_ist#Dauer,0) ) Stunden")
                .SelectRaw("sum( isnull(Pause,0)) Pause")
                .Select("Tätigkeit")
                .From(stundenNachweisQuery)
                .GroupBy("Tätigkeit", "a.Datum1")
                .GroupByRaw("[Auftrag/Sonstiges]")
                .OrderBy("a.Datum1")
                .OrderByRaw("[Auftrag/Sonstiges]")
                .Compile();
            Parameters = result.Bindings;
            return result.RawSql;
        }

        private SqlKata.Query GetStundenNachweisQuery()
        {
            string auftragSonstigesField = showKurzname() ? "Kurzname" : "Name";
            // When OnlyDiff is true, only day entries of activity type DIFF_TÄTIGKEITSART are
            // kept; when it is false, all other types are kept. Because the condition sits inside
            // a left join, days without matching entries still appear with null hours, which the
            // outer isnull turns into 0.
            string tätigkeitsartOperator = OnlyDiff ? "=" : "<>";

            GBTagezeile.GetFilterForAbzurechnendeStunden("GBTagezeile");

            // Activity types whose Info is "0" or null; only entries of these types take part in
            // the join.
            var infoTätigkeitenQuery = new SqlKata.Query().Select("ID").From("GBTätigkeitsart").Where("Info", "0")
                .OrWhereNull("Info");

            // The two SelectRaw parts are joined with a comma into one isnull(label,
            // GBTätigkeitsart field) expression. Nummer A12 with Abschnitt 3 gives A12+3, A12 with
            // no Abschnitt gives A12, and a row with no Nummer falls back to the activity type's
            // Name or Kurzname.
            var stundenNachweisQuery = new SqlKata.Query()
                .SelectRaw(@"isnull(Nummer + ISNULL('+' + CAST(Abschnitt  AS NVARCHAR(256)),'')")
                .SelectRaw("GBTätigkeitsart." + auftragSonstigesField + ") [Auftrag/Sonstiges]")
                .Select("Datum1", "_ist#Dauer", "Pause")
                .SelectRaw("case when Nummer is null then 'Sonstiges' else 'Aufträge' end as Tätigkeit")
                .From("#Stundennachweis")
                .LeftJoin("GBTagezeile",
                    j =>
                        j.On("Datum1", "GBTagezeile.Datum", "=")
                            .On("GBTagezeile.#mitarbeiter", "mitarbeiterID")
                            .Where("#Tätigkeitsart", tätigkeitsartOperator, DIFF_TÄTIGKEITSART)
                            .WhereIn("#Tätigkeitsart",
                                infoTätigkeitenQuery
                            )
                    )
                .LeftJoin("GBTagestamm",
                    j => j.On("Datum1", "GBTagestamm.Datum", "=").On("GBTagestamm.#mitarbeiter", "mitarbeiterID"))
                .LeftJoin("GBAuftrag", "GBTagezeile.#Auftrag", "GBAuftrag.ID")
                .LeftJoin("GBTätigkeitsart", "GBTätigkeitsart.ID", "GBTagezeile.#Tätigkeitsart")
                .WhereRaw(string.Format("year(Datum1)={0}", Monat.Date.Year))
                .WhereRaw(string.Format("month(Datum1)={0}", Monat.Date.Month))
                .WhereRaw(SollStundenCondition)
                // nur Tage, mit Stunden oder Sollstunden kommen ins StundenSNachweis
                .OrWhere("GBTagezeile._ist#Dauer", ">", 0)
                .OrWhereNotNull("GBTagestamm.Sollstunden")
                .As("a");
            return stundenNachweisQuery;
        }
    }
}
