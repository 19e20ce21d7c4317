namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// State of a document version, stored in GBDokumentInfo.#Status. 0 is what the GoBD
    /// migration gives the documents it takes over, 4 the recycle bin that Dokumente.DeleteUnreferred
    /// writes.
    /// </summary>
    public enum DokumentStatus
    {
        None = 0,
        Schreiben = 1,
        Read = 2,
        Kopie = 3,
        Delete = 4,
        User,
        Druckauftrag,
        Ablage,
        Archiv,
        ArchiviertZipDatei,
        Aktiv,
        Aktuell,
        Offen,
        Öffnen,
        InArbeit,
        Gesperrt,
        WriteLocked,
        CopyReadOnly,
        Versioniert,
        Einlagerung,
        Export,
        Import,
        UpdateExtern,
        LokalerOriginalpfad,
        VersandAngefordert
    }
}
