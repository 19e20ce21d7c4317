namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// XML syntax of an address's e-invoice, on the scale of the stored <see cref="AusgabeFormat"/>:
    /// AZVX2 is the one written as UBL.
    /// </summary>
    public enum XRechnungAusgabeFormat
    {
        UBL = AusgabeFormat.AZVX2
    }
}
