using System;
using System.Collections.Generic;
using SqlKata;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;

namespace VELVORA.GEObüro.Adresse.Umsätze.Dal
{
    /// <summary>
    /// The turnover per month of the orders on which a chosen address (direct) or one of its
    /// sub-addresses (indirect, recursive selection) is named as client or cost bearer; an
    /// invoice counts with its bookings without payments (#Buchungsart -1), as the cockpit's
    /// Umsätze. Parameters is only valid after Select has been read.
    /// </summary>
    public class UmsätzeQuery : ISelectQuery
    {
        private readonly AdresseQueryBuilder adresseQueryBuilder;
        private readonly Lazy<IUmsätzeViewModel> ansicht;

        public UmsätzeQuery(AdresseQueryBuilder adresseQueryBuilder, Lazy<IUmsätzeViewModel> ansicht)
        {
            this.adresseQueryBuilder = adresseQueryBuilder;
            this.ansicht = ansicht;
        }

        public IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

        private string GetSelect()
        {
            // The address types Auftraggeber (1) and Kostenträger (4), as in the Kostenträger combo box.
            var adresstypen = new List<int>();
            if (ansicht.Value.ShowAuftraggeber) adresstypen.Add(1);
            if (ansicht.Value.ShowKostenträger) adresstypen.Add(4);

            var alle = new Query("GBAuftragAdresse").Distinct().Select("#Auftrag").WhereIn("#Adresstyp", adresstypen)
                .Where(q => { adresseQueryBuilder.AddWhere(q); adresseQueryBuilder.AddWhereRecursive(q); return q; });
            var direkt = new Query("GBAuftragAdresse").Distinct().Select("#Auftrag").WhereIn("#Adresstyp", adresstypen);
            adresseQueryBuilder.AddWhere(direkt);
            var buchungen = new Query("GBBuchung").Select("#Rechnung").SelectRaw("SUM([Betrag]) AS [Betrag]")
                .Where("#Buchungsart", "<>", -1).GroupBy("#Rechnung");

            // An order of the address and of a sub-address counts as direct only.
            var query = new Query("GBRechnung AS r")
                .SelectRaw("YEAR([r].[Datum]) AS [Jahr], MONTH([r].[Datum]) AS [Monat]")
                .SelectRaw("SUM(CASE WHEN [d].[#Auftrag] IS NULL THEN 0 ELSE [b].[Betrag] END) AS [BetragDirekt]")
                .SelectRaw("SUM(CASE WHEN [d].[#Auftrag] IS NULL THEN [b].[Betrag] ELSE 0 END) AS [BetragIndirekt]")
                .SelectRaw("SUM([b].[Betrag]) AS [BetragGesamt]")
                .Join(buchungen.As("b"), j => j.On("b.#Rechnung", "r.ID"))
                .Join(alle.As("a"), j => j.On("a.#Auftrag", "r.#Auftrag"))
                .LeftJoin(direkt.As("d"), j => j.On("d.#Auftrag", "r.#Auftrag"))
                .GroupByRaw("YEAR([r].[Datum]), MONTH([r].[Datum])")
                .OrderBy("Jahr", "Monat");
            if (ansicht.Value.ShowDetails)
                query.Select("r.#Auftrag", "r.ID AS #Rechnung").GroupBy("r.#Auftrag", "r.ID");

            var compiled = query.Compile();
            Parameters = compiled.Bindings;
            return compiled.RawSql;
        }

        public string TableSelect => null;
    }
}
