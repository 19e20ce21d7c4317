/*
 * Builds, with SqlKata, the SQL that loads the Tagezeile rows for the currently selected Aufträge.
 * Each read of Select rebuilds and compiles the query from the current Ids and stores its bindings
 * in Parameters. Select must therefore be read before Parameters, which stays null until then.
 * TableSelect gives a plain select over the whole GBTagezeile table.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Auftrag.Tagezeile.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auftrag.Tagezeile.Dal
{
    public class TagezeileQuery : ISelectQuery
    {
        private readonly AuftragAdresseQueryBuilder auftragQueryBuilder;
        
        /// <summary>
        /// Resolved lazily, so the id selection is created only when the first query is built.
        /// </summary>
        private readonly Lazy<IIdSelections> idSelections;

        public TagezeileQuery(AuftragAdresseQueryBuilder auftragQueryBuilder,
                              Lazy<IIdSelections> idSelections)
        {
            this.idSelections = idSelections;
            this.auftragQueryBuilder = auftragQueryBuilder;
        }

        public int[] Ids => idSelections.Value.Ids;

        public IEnumerable<object> Parameters { get; private set; }

        public string Select => GetSelect();

        private string GetSelect()
        {
            const string aussenColumn = "GBTätigkeitsart.Aussen";

            // The inner joins drop rows whose Tätigkeitsart or Mitarbeiter has no match, and only
            // Tätigkeitsarten with Info = 0 are included. Results are ordered by Datum.
            var query = new SqlKata.Query()
                .Select("t.*")
                .Select(aussenColumn)
                .SelectRaw("Start_Uhrzeit + ((_Ist#Dauer + ISNULL(Pause,0)) / 24.0) AS Bis")
                .Select("GBTätigkeitsart.aussen AS _aussen")
                .SelectRaw("cast(GBMitarbeiter.#Mitarbeitergruppe as int) _#Mitarbeitergruppe")
                .Select("#Rechnungsdaten")
                .Select("#Artikelstamm")
                .From("GBTagezeile AS t")
                .Join("GBTätigkeitsart", $"t.#Tätigkeitsart", $"GBTätigkeitsart.ID", "=", "inner join")
                .Join("GBMitarbeiter", "t.#Mitarbeiter", $"GBMitarbeiter.ID", "=", "inner join")
                .LeftJoin("GBRechnungsdatenArtikelstamm", "GBRechnungsdatenArtikelstamm.ID", "_RechnungsdatenArtikelstamm")
                .WhereIn($"t.#Auftrag", Ids)
                .Where($"GBTätigkeitsart.Info", 0)
                .OrderBy("Datum");

            // The builder adds its own conditions, Auftrag joins and Abschnitt columns, with t as
            // the Tagezeile alias, before compiling. This puts them into the same SQL and
            // bindings.
            auftragQueryBuilder.AddWhereRecursive(query);
            auftragQueryBuilder?.AddAuftragsJoinAndAbschnittColumns(query, "t");

            var compiled = query.Compile();
            Parameters = compiled.Bindings;
            return compiled.RawSql;
        }

        public string TableSelect => "SELECT * FROM GBTagezeile";
    }
}
