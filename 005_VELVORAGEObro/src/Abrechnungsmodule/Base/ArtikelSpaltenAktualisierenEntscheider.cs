using System;
using System.Collections.Generic;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    /// <summary>
    /// Decides, during an article import of one billing module, which columns of an existing local
    /// article the import may overwrite. An article that the user has changed in the article master
    /// (_Benutzeränderung) keeps the values a user edits there; every other column, and every column
    /// of an unchanged article, is taken over. ForceAktualisieren (super-user import) takes over all.
    /// </summary>
    public class ArtikelSpaltenAktualisierenEntscheider
    {
        private static readonly HashSet<string> benutzerSpalten = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Kurzname", "Name", "Einheit", "Einkaufspreis", "Einzelpreis", "Format", "Umsatzsteuer", "Paragraph",
            "#Erlöskonto", "#UnitCode#ERechnungsEinheit", "Konfig", "Icon", "Farbe"
        };

        private readonly string klassenName;
        private bool benutzerGeändert;

        public bool ForceAktualisieren { get; set; }

        public ArtikelSpaltenAktualisierenEntscheider(string klassenName)
        {
            this.klassenName = klassenName;
        }

        /// <summary>
        /// Selects the local article (by GUID within this module) that the next decisions are about.
        /// </summary>
        public void SetGuid(string guid)
        {
            benutzerGeändert = true.Equals(GBDB.Instance.ExecuteScalar<bool?>(
                @"SELECT GBArtikelstamm._Benutzeränderung FROM GBArtikelstamm
JOIN GBRechnungsmodul ON GBRechnungsmodul.ID = GBArtikelstamm.#Rechnungsmodul
WHERE GBArtikelstamm.GUID = ? AND GBRechnungsmodul._Klassenname = ?",
                new Guid(guid), klassenName));
        }

        public bool SpalteAktualisierbar(string spaltenName)
        {
            return ForceAktualisieren || !benutzerGeändert || !benutzerSpalten.Contains(spaltenName);
        }
    }
}
