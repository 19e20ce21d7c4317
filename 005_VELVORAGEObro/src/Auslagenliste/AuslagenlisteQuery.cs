/*
 * Builds the SQL for the expense list (Auslagenliste). Each row pairs a GBNebenkosten entry with
 * its GBVorgang and is ordered by date. The WHERE clause is assembled from the optional date range
 * and address, whose values are written into the text. Parameters and TableSelect are both null.
 * While ActiveFilter is false, the query returns only the row with ID -1 instead of applying the
 * filters.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using VELVORA.Core.Extensions;

namespace VELVORA.GEObüro.Auslagenliste
{
    public class AuslagenlisteQuery : ISelectQuery
    {
        public int? AdresseId { get; set; }
        public DateTime? DatumVon { get; set; }
        public DateTime? DatumBis { get; set; }
        /// <summary>
        /// The view model sets this to false during initialisation, so loads before then return no
        /// filtered data.
        /// </summary>
        public bool ActiveFilter { get; set; }

        public IEnumerable<object> Parameters => null;

        public string Select
        {
            get
            {
                var filter = GetFilter();
                // The Aktenzeichen column shows only the Bemerkung when it matches the expense
                // text by LIKE. Otherwise it joins both, each cast to varchar(200) and with null
                // treated as empty.
                return $@"
SELECT
	GBNebenkosten.ID,
	GBVorgang.#Adresse,
	GBNebenkosten.Datum,
	GBNebenkosten.#Auftrag,
	GBNebenkosten.abgerechnet,
	GBNebenkosten.Anzahl,
	GBNebenkosten.Betrag,
	CASE WHEN GBVorgang.Bemerkung LIKE GBNebenkosten.Text
		THEN
			gbvorgang.Bemerkung
		ELSE
			ISNULL(CAST(gbvorgang.Bemerkung AS varchar(200)), '') + ISNULL(CAST(GBNebenkosten.Text AS varchar(200)),'')
		END Aktenzeichen
FROM GBNebenkosten
JOIN GBVorgang ON GBVorgang.ID=GBNebenkosten.#Vorgang
WHERE {filter}
ORDER BY GBNebenkosten.Datum";
            }
        }

        private string GetFilter()
        {
            // Stops here, before the date and address filters are looked at.
            if (!ActiveFilter)
                return "GBNebenkosten.ID = -1";

            var datumFilter = GetDatumFilter();
            var adresseFilter = GetAdresseFilter();
            var filters = JoinWithAnd(datumFilter, adresseFilter);

            // Active but with no criteria gives "1 = 1", so all expense rows are returned. For
            // example, DatumVon set and AdresseId 7 give a Datum >= condition AND
            // GBVorgang.#Adresse = 7.
            return filters?.Length > 0 ? filters : "1 = 1";
        }

        private string GetDatumFilter()
        {
            string datumFilter = null;
            string datumVonFilter = null;
            if (DatumVon.HasValue)
                datumVonFilter = $"GBNebenkosten.Datum >= '{DatumVon.Value.ToIso8601()}'";

            string datumBisFilter = null;

            if (DatumBis.HasValue)
                datumBisFilter = $"GBNebenkosten.Datum <= '{DatumBis.Value.ToIso8601()}'";

            // With only one bound set, JoinWithAnd returns that single condition; with neither
            // set, the result stays null.
            if (!string.IsNullOrEmpty(datumVonFilter) || !string.IsNullOrEmpty(datumBisFilter))
                datumFilter = JoinWithAnd(datumVonFilter, datumBisFilter);

            return datumFilter;
        }

        private string JoinWithAnd(string join1, string join2)
        {
            join1 = SetNullIfEmpty(join1);
            join2 = SetNullIfEmpty(join2);

            // Whitespace-only parts count as missing, so there is never a dangling AND.
            if (join2 != null && join1 != null)
                return $"{join1} AND {join2}";
            else
                return join1 ?? join2;
        }

        private string SetNullIfEmpty(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            return text;
        }

        private string GetAdresseFilter()
        {
            if (!AdresseId.HasValue)
                return null;
            else
                return $"GBVorgang.#Adresse = {AdresseId.Value}";
        }

        public string TableSelect => null;
    }
}
