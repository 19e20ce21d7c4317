namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// When a remark is asked for on opening or storing a document (settings
    /// DokumentLesenBemerkung and DokumentSchreibenBemerkung; Optional is their default).
    /// ZahlungsVs asks for it only on documents of payment processes.
    /// </summary>
    public enum BemerkungEingabe
    {
        Optional,
        Immer,
        ZahlungsVs
    }
}
