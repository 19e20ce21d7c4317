namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// Payment means of an address (BT-81), stored as int; the values are the UNTDID 4461 codes.
    /// </summary>
    public enum Zahlungsart
    {
        ClearinghausLastschrift = 3,
        Bar = 10,
        Scheck = 20,
        Überweisung = 30,
        Abbuchung = 31,
        ZahlungAufBankkonto = 42,
        Bankkarte = 48,
        Lastschrift = 49,
        Dauerauftrag = 57,
        SepaÜberweisung = 58,
        SepaLastschrift = 59,
        VerrechnungZwischenPartnern = 97
    }
}
