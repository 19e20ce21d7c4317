namespace VELVORA.GEObüro.Data
{
    public static class FirmenkundenbezogeneDefines
    {
        /// <summary>
        /// The XRechnung business terms that the invoice options read; the value is the BT number
        /// that IERechnungFields.GetBt takes.
        /// </summary>
        public enum XRechnungBT
        {
            VertragskennungVertragBezug = 12,
            BestellnummerBestellungReferenz = 13,
            AuftragskennungVertrieb = 14,
            Vergabenummer = 17,
            HandlingCode = 18,
            ZahlungsbedingungenText = 20,
            FreierTextBezeichnung = 21,
            FreierText = 22,
            LieferAnsprechpartner = 70,
            AbrechnungszeitraumVon = 73,
            AbrechnungszeitraumBis = 74,
            LieferstraßeHausnummer = 75,
            LieferAdressenZusatz = 76,
            LieferOrt0 = 77,
            LieferPlz = 78,
            LieferLaendercode = 80,
            Verwendungszweck = 83,
            LieferAdressenZusatz2 = 165
        }
    }
}
