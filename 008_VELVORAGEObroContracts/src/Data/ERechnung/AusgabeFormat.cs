namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// Output format of a buyer's e-invoice, stored as int with the address.
    /// </summary>
    public enum AusgabeFormat
    {
        None,
        PDFRechnungUndXmlRechnung,
        XmlRechnungOhneEN16931,
        AZVX2,
        StormBox12,
        StormBox16
    }
}
