namespace VELVORA.GEObüro.Forms.Editors
{
    /// <summary>
    /// Which invoices RechnungFilter lets through.
    /// </summary>
    public enum RechnungFilterTyp
    {
        Alle,
        OffeneRechnungenFilter
    }
}
