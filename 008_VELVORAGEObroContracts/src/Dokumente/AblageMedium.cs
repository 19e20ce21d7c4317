namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Where the documents of the document management are stored (the setting
    /// DokumentAblageZiel, kept in the settings XML by member name; Datenbank is its default).
    /// The program's older files name the same targets otherwise: Direkt, Dateisystem,
    /// DateiAblage and LokalesLaufwerk are Directory, FileStream is Datenbank, D3_DMS,
    /// D3HotFolder and AdminArchiv are D3, Archiv is Zip.
    /// </summary>
    public enum AblageMedium
    {
        Datenbank,
        Directory,
        Zip,
        D3
    }
}
