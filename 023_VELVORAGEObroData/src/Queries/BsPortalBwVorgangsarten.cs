/*
 * Holds the fixed Vorgangsart strings for BsPortalBw as public string constants, grouped by
 * regions into Bestellung (Abfrage), Bestellung (Antrag) and Berechtigung, with two more values
 * outside any region. Each value spells exactly the same text as its field name, including
 * underscores and umlauts.
 */
namespace VELVORA.GEObüro.Data.Queries
{
    /// <summary>
    /// Being const, these values are compiled into every calling assembly, so a changed value only
    /// takes effect in callers after they are rebuilt.
    /// </summary>
    public class BsPortalBwVorgangsarten
    {
        #region Bestellung (Abfrage)
        public const string Ablehnung = "Ablehnung";
        public const string Abbruch = "Abbruch";
        public const string Bestandsnachweis = "Bestandsnachweis";
        public const string Bewilligung = "Bewilligung";
        public const string DXF = "DXF";
        public const string Ergänzung = "Ergänzung";
        public const string Fehler = "Fehler";
        public const string Flurstücks_und_Eigentumsnachweis = "Flurstücks_und_Eigentumsnachweis";
        public const string Flurstücks_und_Eigentumsnachweis_mit_Bodenschä = "Flurstücks_und_Eigentumsnachweis_mit_Bodenschä";
        public const string Flurstücksnachweis = "Flurstücksnachweis";
        public const string Flurstücksnachweis_mit_Bodenschätzung = "Flurstücksnachweis_mit_Bodenschätzung";
        public const string Grundstücksnachweis = "Grundstücksnachweis";
        public const string Kartenauschnitt = "Kartenauschnitt";
        public const string Kostenübernahme = "Kostenübernahme";
        public const string NAS = "NAS";
        /// <summary>
        /// Papier and PDF each come as three numbered variants plus an unnumbered base value, and
        /// each variant is its own distinct string.
        /// </summary>
        public const string Papier_1_1000 = "Papier_1_1000";
        public const string Papier_1_2500 = "Papier_1_2500";
        public const string Papier_1_500 = "Papier_1_500";
        public const string Papier = "Papier";
        public const string PDF_1_1000 = "PDF_1_1000";
        public const string PDF_1_2500 = "PDF_1_2500";
        public const string PDF_1_500 = "PDF_1_500";
        public const string PDF = "PDF";
        public const string Rückfrage = "Rückfrage";
        public const string Versandbestätigung = "Versandbestätigung";
        #endregion Bestellung (Abfrage)

        #region Bestellung (Antrag)
        public const string Versenden = "Versenden"; // Hier steht das ZIP-Archiv im PDF Feld #Vorlage
        #endregion Bestellung (Antrag)

        #region Berechtigung
        public const string Berechtigung = "Berechtigung";
        #endregion Berechtigung
        /// <summary>
        /// Unbestimmt and ServiceBw sit outside all regions, so they belong to none of the three
        /// groups above.
        /// </summary>
        public const string Unbestimmt = "Unbestimmt";

        public const string ServiceBw = "ServiceBw";

    }
}
