/*
 * Names of the XRechnung settings columns. Each constant's value is its own identifier text, so
 * renaming a constant also changes the column name it stands for.
 */
namespace VELVORA.InstanceSettings
{
    /// <summary>
    /// The e-invoice (XRechnung) settings of an order: each name is that of its column in GBAuftrag.
    /// </summary>
    public static class XRechnungKonfiguration
    {
        /// <summary>
        /// nameof gives the bare identifier, so XRechnungProjektnummer has the value
        /// "XRechnungProjektnummer".
        /// </summary>
        public const string XRechnungProjektnummer = nameof(XRechnungProjektnummer);
        public const string XRechnungProjektname = nameof(XRechnungProjektname);
        public const string XRechnungVergabenummer = nameof(XRechnungVergabenummer);
        public const string XRechnungVertragsnummer = nameof(XRechnungVertragsnummer);
        public const string XRechnungAuftragsnummer = nameof(XRechnungAuftragsnummer);
        public const string XRechnungBestellnummer = nameof(XRechnungBestellnummer);
        public const string XRechnungBemerkungsart = nameof(XRechnungBemerkungsart);
        public const string XRechnungBemerkung = nameof(XRechnungBemerkung);
        public const string XRechnungLieferName = nameof(XRechnungLieferName);
        public const string XRechnungLieferKennung = nameof(XRechnungLieferKennung);
        public const string XRechnungLieferKennungID = nameof(XRechnungLieferKennungID);
        public const string XRechnungLieferinfoPlz = nameof(XRechnungLieferinfoPlz);
        public const string XRechnungLieferinfoOrt = nameof(XRechnungLieferinfoOrt);
        public const string XRechnungLieferinfoLand = nameof(XRechnungLieferinfoLand);
    }
}
