namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// Where a file of an e-invoice comes from.
    /// </summary>
    public enum XRechnungFileType
    {
        Attachment,
        DokumentenmanagementSystem,
        ExterneDatei
    }
}
