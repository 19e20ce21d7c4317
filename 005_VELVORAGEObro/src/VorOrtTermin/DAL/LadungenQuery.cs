/*
 * Builds, with SqlKata, one SQL Server select listing the addresses of an Auftrag with address
 * type, remarks and the date of a related open Vorgang. Reading Select composes the sub-queries,
 * compiles them, stores the bindings in Parameters and returns the raw SQL, so Parameters is only
 * current after Select has been read. The Auftrag id, Vorgangsart id and date come from delegates
 * called during that read, so every read reflects their current values. Address rows come from a
 * union of addresses linked to the Auftrag directly and addresses linked through its Gemarkungen.
 */
using VELVORA.GEObüro.DAL;
using VELVORA.Core.Extensions;
using SqlKata;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.VorOrtTermin.DAL
{
	public class LadungenQuery : VELVORA.Core.Contracts.Data.ISelectQuery
    {
		private readonly Func<int> getAuftragId;
		private readonly Func<int> getVorgangsartId;
		private readonly Func<DateTime> getDatum;
        public string Select
        {
            get
            {
                Query queryAdresstypen = CreateAdresstypenQuery();
                Query queryVorgang = CreateVorgangQuery();
                Query queryAdresstypInfos = CreateAdresstypInfosQuery();
                Query queryLadungen = CreateLadungenQuery(queryAdresstypen, queryVorgang, queryAdresstypInfos);

				// Values passed through Where end up in Bindings, while the Auftrag id and date
				// written into SelectRaw text are part of the returned SQL string itself.
				SqlResult result = queryLadungen.Compile(true);
				Parameters = result.Bindings;
				return result.RawSql;
            }
        }

        private Query CreateAdresstypenQuery()
        {
            Query queryAdresstyp = CreateAdresstypQuery();
            Query queryGemarkung = CreateGemarkungenQuery();

            return Union(queryAdresstyp, queryGemarkung);
        }

        private Query CreateLadungenQuery(Query queryAdresstypen, Query queryVorgang, Query queryAdresstypInfos)
        {
            // Formatted as ISO 8601 text so it can sit as a literal inside the DATEDIFF
            // expressions.
            var now = getDatum().ToIso8601();
            // The aliases must be set before the joins below, whose ON conditions refer to v and
            // i.
            queryVorgang.QueryAlias = "v";
            queryAdresstypInfos.QueryAlias = "i";
            var auftragId = getAuftragId();

            // Geerbt is 0 when the joined gbauftragadresseInfo row belongs to the current Auftrag,
            // and 1 otherwise, including when no info row joined, since a comparison with NULL is
            // not true. _terminshift is the day distance between v.Termin and the date: a Termin 3
            // days away in either direction gives 3. A Termin on the same day gives 10000, so
            // same-day dates sort after all others. A missing Termin gives NULL, which SQL Server
            // sorts first. ID numbers the rows 1..n over a constant ordering, so the numbering
            // follows no column.
            return new Query()
                .Select("a.#Adresse")
                .SelectRaw($@"CAST((CASE WHEN gbauftragadresseInfo.#Auftrag={auftragId} THEN 0 ELSE 1 END) AS BIT) AS Geerbt")
                .Select("GBAdresstyp.Kurzname as Adresstyp",
                        "gbauftragadresseInfo.Bemerkung as AdressInfo",
                        "GBAuftragAdresse.Bemerkung as Adresstypinfo",
                        "i.AdresstypInfos",
                        "GBAdresstyp.Sortierung as _sortierung",
                        "a.Person",
                        "a.#Gemarkung",
                        "a.Flur",
                        "a.Flurstück",
                        "v.Termin")
                   .SelectRaw($@"_terminshift = case when DATEDIFF(DAY,v.Termin,'{now}') = 0 then 10000 else ABS(DATEDIFF(DAY,v.Termin,'{now}')) end")
                .SelectRaw("ROW_NUMBER () OVER ( ORDER BY CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')) AS ID")
                .From(queryAdresstypen, "a")
                .LeftJoin("GBAdresstyp", "GBAdresstyp.ID", "a.#Adresstyp")
                .LeftJoin("gbauftragadresseInfo", j => j
                          .On("a.#Auftrag", "gbauftragadresseInfo.#Auftrag")
                          .On("a.#Adresse", "gbauftragadresseInfo.#Adresse"))
                .LeftJoin("GBAuftragAdresse", j => j
                          .On("a.#Auftrag", "GBAuftragAdresse.#Auftrag")
                          .On("a.#Adresse", "GBAuftragAdresse.#Adresse")
                          .On("a.#Adresstyp", "GBAuftragAdresse.#Adresstyp"))
                .LeftJoin(queryVorgang, j => j.On("v.#Adresse", "a.#Adresse"))
                .LeftJoin(queryAdresstypInfos, j => j
                          .On("i.#Adresse", "a.#Adresse")
                          .On("i.#Auftrag", "a.#Auftrag"))
                .OrderBy("a.#Adresse", "GBAdresstyp.Sortierung", "_terminshift");
        }

        /// <summary>
        /// Yields one row per Auftrag and address, with all of its GBAuftragAdresse remarks joined
        /// by CR LF into AdresstypInfos.
        /// </summary>
        private Query CreateAdresstypInfosQuery()
        {
            Query query = new Query()
                .Select("#Auftrag", "#Adresse")
                .SelectRaw("string_Agg(cast(Bemerkung as varchar(max)), CHAR(13) + CHAR (10)) AdresstypInfos")
                .From("GBAuftragAdresse")
                .GroupBy("#Auftrag", "#Adresse");

            AddAuftragJoin(query, "GBAuftragAdresse");

            return query;
        }
        /// <summary>
        /// Rows are Vorgänge of the Auftrag whose superordinate Vorgang has the given Vorgangsart
        /// and no Ende; that superordinate Vorgang's Datum becomes Termin. CreateLadungenQuery
        /// joins this on address only, so an address with several such Vorgänge yields one output
        /// row per Vorgang.
        /// </summary>
        private Query CreateVorgangQuery()
        {
            return new Query()
                .Select("vü.Datum as Termin", "v.#Auftrag", "v.#Adresse")
                .From("GBVorgang as v")
                .Join("GBVorgang as vü", j => j
                      .On("v.#Vorgang#übergeordnet", "vü.ID")
                      .Where("vü.#Vorgangsart", getVorgangsartId())
                      .WhereNull("vü.Ende"),
                      "inner join")
                .Where("v.#Auftrag", getAuftragId());
        }

        /// <summary>
        /// SqlKata's Union emits SQL UNION, which drops duplicate rows, so an address reached both
        /// directly and via a Gemarkung with identical values appears once; both sides must list
        /// the same columns in the same order.
        /// </summary>
        private Query Union(Query auftragAdresstypQuery, Query gemarkungAdresstypQuery)
        {
            return auftragAdresstypQuery
                .Union(gemarkungAdresstypQuery);
        }

        /// <summary>
        /// The raw 0 and three nulls fill the Person, Gemarkung, Flur and Flurstück positions, and
        /// GBAuftrag.ID fills the #Auftrag position, so the column order matches
        /// CreateAdresstypQuery for the union.
        /// </summary>
        private Query CreateGemarkungenQuery()
        {
            var auftragsId = getAuftragId();

            var query = new Query()
                .Select("GBLinkGemarkungAdresse.#Adresse", "GBLinkGemarkungAdresse.#Adresstyp")
                .SelectRaw( $@"0,
		null,
		null,
		null")
        		.Select("GBAuftrag.ID")
                .From("GBAuftragGemarkung")
                .Join("GBLinkGemarkungAdresse", "GBLinkGemarkungAdresse.#Gemarkung", "GBAuftragGemarkung.#Gemarkung", type: "inner join");

            AddAuftragJoin(query, "GBAuftragGemarkung");

            // This OR group, next to the id filter added by AddAuftragJoin, also admits
            // Gemarkungen of an Auftrag that has an Abschnitt and whose Hauptauftrag is the
            // current Auftrag.
            query.OrWhere(q => q.Where("GBAuftrag.#Auftrag#Hauptauftrag", auftragsId)
            .WhereNotNull("GBAuftrag.Abschnitt"));

            return query;
        }

        private Query CreateAbschnitteQuery()
        {
           return new Query()
                .Select("ID")
                .From("GBAuftrag")
                .Where("GBAuftrag.ID", getAuftragId())
        .WhereNotNull("GBAuftrag.Abschnitt");
        }

        private Query CreateAdresstypQuery()
        {
            // Person is 1 only when both Nachname and Nachname2 are set; LadungenRepository later
            // splits such rows into separate person rows.
            var query = new Query()
                .Select("GBAuftragAdresse.#Adresse", "GBAuftragAdresse.#Adresstyp")
                .SelectRaw("CAST((case when Nachname is not null and Nachname2 is not null then 1 else 0 end) AS BIT) Person")
                .Select("GBAuftragGemarkung.#Gemarkung", "GBAuftragGemarkung.Flur", "GBAuftragGemarkung.Flurstück", "GBAuftragAdresse.#Auftrag")
                .From("GBAuftragAdresse")
                .Join("GBAdresse", "GBAdresse.ID", "GBAuftragAdresse.#Adresse", type: "inner join")
                .LeftJoin("GBAuftragGemarkung", j => j
                        .On("GBAuftragGemarkung.#Auftrag", "GBAuftragAdresse.#Auftrag")
                        .On("GBAuftragGemarkung.#Adresse", "GBAuftragAdresse.#Adresse"));

            AddAuftragJoin(query, "GBAuftragAdresse");

            return query;
        }

        /// <summary>
        /// As rendered, AND binds tighter than OR in the join condition. Rows therefore match
        /// GBAuftrag either by ID, or, when Abschnitt is set, by its Hauptauftrag column. The
        /// trailing Where keeps only the current Auftrag, so when that Auftrag is an Abschnitt,
        /// rows of its Hauptauftrag are included too.
        /// </summary>
        private void AddAuftragJoin(Query query, string tableName)
        {
            var auftragsId = getAuftragId();

            query.Join("GBAuftrag", j => j
                .On($"{tableName}.#Auftrag", "GBAuftrag.ID")
                .OrWhereNotNull("GBAuftrag.Abschnitt")
                .On($"{tableName}.#Auftrag", "GBAuftrag.#Auftrag#Hauptauftrag"), type: "inner join")
                .Where("gbauftrag.id", auftragsId);
        }

        public LadungenQuery(Func<int> getAuftragId, Func<int> getVorgangsartId, Func<DateTime> getDatum)
        {
            this.getAuftragId = getAuftragId;
            this.getVorgangsartId = getVorgangsartId;
            this.getDatum = getDatum;    
        }

        public string TableSelect => null;

        public IEnumerable<object> Parameters { get; set; }
    }
}
